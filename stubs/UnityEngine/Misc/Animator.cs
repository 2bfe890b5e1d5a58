// Stand-in for the Unity engine (UnityEngine.Animator, RuntimeAnimatorController): plain, state only; parameters are kept, nothing animates.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController m_Controller;
        [SerializeField] private bool m_ApplyRootMotion;

        [NonSerialized] private Dictionary<string, object> m_ParameterMap;
        private static readonly Dictionary<int, string> s_Hashes = new Dictionary<int, string>();
        private float m_Speed = 1f;

        private Dictionary<string, object> m_Parameters { get { if (m_ParameterMap == null) m_ParameterMap = new Dictionary<string, object>(); return m_ParameterMap; } }

        public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }
        public bool applyRootMotion { get { return m_ApplyRootMotion; } set { m_ApplyRootMotion = value; } }
        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        // The state last given to Play or CrossFade (host side: read it to check).
        public string currentState { get; private set; }

        // Every parameter set so far (host side).
        public IDictionary<string, object> parameterValues { get { return m_Parameters; } }

        public static int StringToHash(string name)
        {
            int h = 0;
            unchecked
            {
                foreach (char c in name) h = h * 31 + c;
            }
            s_Hashes[h] = name;
            return h;
        }

        private static string Name(int id) { string n; return s_Hashes.TryGetValue(id, out n) ? n : "#" + id; }

        private T Get<T>(string name)
        {
            object v;
            return m_Parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { m_Parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { m_Parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        // A trigger stays set (GetBool reads true) until ResetTrigger.
        public void SetTrigger(string name) { m_Parameters[name] = true; }
        public void ResetTrigger(string name) { m_Parameters[name] = false; }

        public void SetBool(int id, bool value) { SetBool(Name(id), value); }
        public bool GetBool(int id) { return GetBool(Name(id)); }
        public void SetFloat(int id, float value) { SetFloat(Name(id), value); }
        public float GetFloat(int id) { return GetFloat(Name(id)); }
        public void SetInteger(int id, int value) { SetInteger(Name(id), value); }
        public int GetInteger(int id) { return GetInteger(Name(id)); }
        public void SetTrigger(int id) { SetTrigger(Name(id)); }
        public void ResetTrigger(int id) { ResetTrigger(Name(id)); }

        public void Play(string stateName) { currentState = stateName; }
        public void Play(string stateName, int layer) { currentState = stateName; }
        public void Play(string stateName, int layer, float normalizedTime) { currentState = stateName; }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { currentState = Name(stateNameHash); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity) { currentState = stateName; }
        public void Rebind() { m_Parameters.Clear(); }
    }
}
