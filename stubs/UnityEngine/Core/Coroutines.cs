// Stand-in for the Unity engine (UnityEngine.Coroutine, YieldInstruction, WaitFor*, AsyncOperation): plain, headless.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    /// <summary>A running coroutine: a stack of IEnumerators (a yielded IEnumerator runs nested) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal string m_methodName;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal double m_waitUntil;
        internal long m_seq;
        internal int m_yieldFrame;
        internal bool m_done;

        internal Coroutine() { }

        internal void Stop() { m_done = true; }

        /// <summary>phase 0: after Update; 1: end of frame; 2: after FixedUpdate.</summary>
        internal bool IsReady(int phase)
        {
            if (m_owner.m_destroyed) { m_done = true; return false; }
            if (m_wait is WaitForEndOfFrame) return phase == 1;
            if (m_wait is WaitForFixedUpdate) return phase == 2;
            if (phase != 0) return false;
            if (m_wait is WaitForSeconds) return EngineHost.s_time + 1e-6 >= m_waitUntil;
            if (m_wait is Coroutine) return ((Coroutine)m_wait).m_done;
            if (m_wait is AsyncOperation) return ((AsyncOperation)m_wait).isDone;
            return m_yieldFrame < EngineHost.s_frameCount;
        }

        /// <summary>Runs the coroutine to its next yield.</summary>
        internal void Step()
        {
            while (!m_done)
            {
                if (m_stack.Count == 0) { m_done = true; return; }
                var top = m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    EngineHost.LogException(e);
                    m_done = true;
                    return;
                }
                if (m_done) return;
                if (!moved)
                {
                    m_stack.Pop();
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator)
                {
                    m_stack.Push((IEnumerator)y);
                    continue;
                }
                m_wait = y;
                m_yieldFrame = EngineHost.s_frameCount;
                if (y is WaitForSeconds) { m_waitUntil = EngineHost.s_time + ((WaitForSeconds)y).m_Seconds; m_seq = ++EngineHost.s_seq; }
                return;
            }
        }
    }

    /// <summary>Waits that many seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime { get; set; }
        double m_until = -1;
        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting
        {
            get
            {
                if (m_until < 0) m_until = EngineHost.s_unscaledTime + waitTime;
                if (EngineHost.s_unscaledTime + 1e-6 < m_until) return true;
                m_until = -1;
                return false;
            }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    /// <summary>A yield that waits while keepWaiting is true (run as a nested IEnumerator).</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitUntil(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return !m_predicate(); } }
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_predicate;
        public WaitWhile(Func<bool> predicate) { m_predicate = predicate; }
        public override bool keepWaiting { get { return m_predicate(); } }
    }

    /// <summary>A scene load in progress: progress holds at 0.9 while allowSceneActivation is false.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal int m_sceneIndex = -1;
        internal float m_progress;
        bool m_isDone;

        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public float progress { get { return m_progress; } }
        public bool isDone { get { return m_isDone; } }
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            m_progress = 1f;
            m_isDone = true;
            if (completed != null) completed(this);
        }
    }
}
