// Stand-in for the Unity engine (UnityEngine.Coroutine, WaitFor*, AsyncOperation): plain, headless.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A running coroutine: a stack of IEnumerators (a yielded IEnumerator runs nested) and what it waits for.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal double m_waitUntil;
        internal long m_seq;
        internal int m_yieldFrame;
        internal bool m_done;

        internal Coroutine() { }

        internal void Stop() { m_done = true; }

        /// <summary>phase 0: after Update; 1: end of frame.</summary>
        internal bool IsReady(int phase)
        {
            if (m_owner.m_destroyed) { m_done = true; return false; }
            if (m_wait is WaitForEndOfFrame) return phase == 1;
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
    public sealed class WaitForSeconds
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame { }

    /// <summary>A scene load in progress: progress holds at 0.9 while allowSceneActivation is false.</summary>
    public class AsyncOperation
    {
        internal int m_sceneIndex = -1;
        internal float m_progress;
        bool m_isDone;

        public bool allowSceneActivation { get; set; } = true;
        public float progress { get { return m_progress; } }
        public bool isDone { get { return m_isDone; } }
        /// <summary>
        /// A handler added after Finish is never called here, unlike Unity, which calls a handler
        /// registered on an already completed operation at once.
        /// </summary>
        public event Action<AsyncOperation> completed;

        internal void Finish()
        {
            m_progress = 1f;
            m_isDone = true;
            if (completed != null) completed(this);
        }
    }
}
