using System;
using UnityEngine;

namespace Assets.Scripts.Misc
{
    /// <summary>
    /// One queued on-screen message. With an Object and HasTapCircle it is shown as a tap circle
    /// following that object; a positive Lifetime removes it after that many seconds.
    /// </summary>
    [Serializable]
    public class UiMessage
    {
        public string Text;
        public Color Color = Color.white;
        public bool Fade;
        public bool Zoom;
        public GameObject Object;
        public bool HasTapCircle;
        public float Lifetime;
    }
}
