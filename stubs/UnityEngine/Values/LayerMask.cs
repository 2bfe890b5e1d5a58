// Stand-in for the Unity engine (UnityEngine.LayerMask): plain, state only.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        [SerializeField] private int m_Mask;

        public override string ToString() { return m_Mask.ToString(); }
    }
}
