// Stand-in for TextMesh Pro (TMPro): text holders only, nothing is rendered.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Common base of the UI and the world-space text: a Graphic (color, enabled) holding a string.
    /// </summary>
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] protected string m_text = string.Empty;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }
    }

    /// <summary>Text on a UI canvas.</summary>
    public class TextMeshProUGUI : TMP_Text
    {
    }

    /// <summary>Text placed in the world.</summary>
    public class TextMeshPro : TMP_Text
    {
    }
}
