// Stand-in for the Unity engine (UnityEngine.Animator): plain, state only; parameters are kept, nothing animates.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private float m_Speed = 1f;
        [System.NonSerialized] private Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        /// <summary>
        /// Stores any name, unlike Unity, which warns when no such parameter exists.
        /// </summary>
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public void SetTrigger(string name) { m_Parameters[name] = true; }
    }
}
