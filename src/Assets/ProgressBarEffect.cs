using UnityEngine.UI;

namespace Assets
{
    /// <summary>
    /// Fills its Image from one fill amount to another over Duration seconds.
    /// </summary>
    public class ProgressBarEffect : CountEffect
    {
        public Image Image;

        protected override void Show(float value)
        {
            Image.fillAmount = value;
        }
    }
}
