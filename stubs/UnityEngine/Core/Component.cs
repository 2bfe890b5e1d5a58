// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): plain, headless.
using System.Collections;

namespace UnityEngine
{
    /// <summary>A part of a GameObject. Messages (Awake, Start, Update...) are found by name by the EngineHost.</summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool m_awoken, m_enabledCalled, m_started;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.m_transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public bool CompareTag(string tag) { return m_gameObject.CompareTag(tag); }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_gameObject.GetComponentInParent<T>(false); }

        public void SendMessage(string methodName) { m_gameObject.SendMessage(methodName); }
    }

    /// <summary>A component that can be enabled: a disabled one gets no Start/Update; toggling sends OnEnable/OnDisable.</summary>
    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (m_destroyed || !m_awoken || !m_gameObject.activeInHierarchy) return;
                if (value) EngineHost.ActivateComponent(this);
                else EngineHost.DeactivateComponent(this);
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && m_awoken && m_gameObject.activeInHierarchy; } }
    }

    /// <summary>The base of the game's scripts: Invoke by name and coroutines, run by the EngineHost's frame loop.</summary>
    public class MonoBehaviour : Behaviour
    {
        // ---- Invoke ----
        public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke()
        {
            foreach (var i in EngineHost.s_invokes) if (i.Target == this) i.Cancelled = true;
        }

        public void CancelInvoke(string methodName)
        {
            foreach (var i in EngineHost.s_invokes) if (i.Target == this && i.Name == methodName) i.Cancelled = true;
        }

        public bool IsInvoking(string methodName)
        {
            return EngineHost.s_invokes.Exists(i => i.Target == this && i.Name == methodName && !i.Cancelled);
        }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        /// <summary>Runs the IEnumerator method of that name (private too), passing value when it takes one argument.</summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = EngineHost.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var routine = EngineHost.Call(this, m, value) as IEnumerator;
            return routine == null ? null : EngineHost.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            foreach (var c in EngineHost.s_coroutines) if (c.m_owner == this) c.Stop();
        }
    }
}
