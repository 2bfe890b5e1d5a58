// Stand-in for the MonsterLove state machine (MonsterLove.StateMachine): a small working replacement.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace MonsterLove.StateMachine
{
    /// <summary>
    /// Safe: a change asked for while a transition runs (an Exit or Enter, incl. an Enter coroutine)
    /// waits until that transition has finished.
    /// </summary>
    public enum StateTransition
    {
        Safe
    }

    /// <summary>
    /// Enum states bound to the component's methods named STATE_Enter and STATE_Exit (any
    /// visibility, no parameters; an Enter or Exit returning IEnumerator runs as a coroutine on the
    /// component). A change runs the old state's Exit, sets State (LastState keeps the old one),
    /// runs the new state's Enter and then raises Changed. Asking for the current state does nothing.
    /// </summary>
    public class StateMachine<T> where T : struct
    {
        private class Handlers
        {
            public MethodInfo Enter;
            public MethodInfo Exit;
        }

        private readonly MonoBehaviour _component;
        private readonly Dictionary<T, Handlers> _handlers = new Dictionary<T, Handlers>();
        private bool _hasState;
        private bool _inTransition;
        private bool _hasQueued;
        private T _queued;

        public event Action<T> Changed;

        public T State { get; private set; }
        public T LastState { get; private set; }

        private StateMachine(MonoBehaviour component)
        {
            _component = component;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                var h = new Handlers();
                string name = value.ToString();
                for (var type = component.GetType(); type != null && h.Enter == null; type = type.BaseType)
                    h.Enter = type.GetMethod(name + "_Enter", flags | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                for (var type = component.GetType(); type != null && h.Exit == null; type = type.BaseType)
                    h.Exit = type.GetMethod(name + "_Exit", flags | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                _handlers[value] = h;
            }
        }

        public static StateMachine<T> Initialize(MonoBehaviour component, T startState)
        {
            var fsm = new StateMachine<T>(component);
            fsm.ChangeState(startState);
            return fsm;
        }

        public void ChangeState(T newState)
        {
            ChangeState(newState, StateTransition.Safe);
        }

        public void ChangeState(T newState, StateTransition transition)
        {
            if (_inTransition)
            {
                _queued = newState;
                _hasQueued = true;
                return;
            }
            if (_hasState && EqualityComparer<T>.Default.Equals(State, newState)) return;

            _inTransition = true;
            var routine = Transition(newState);
            // Runs at once up to the first coroutine step; the rest runs as a coroutine.
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch
            {
                _inTransition = false;
                throw;
            }
            if (more)
            {
                _component.StartCoroutine(Continue(routine));
                return;
            }
            Finish();
        }

        private IEnumerator Continue(IEnumerator routine)
        {
            yield return routine.Current;
            while (true)
            {
                bool more;
                try
                {
                    more = routine.MoveNext();
                }
                catch
                {
                    _inTransition = false;
                    throw;
                }
                if (!more) break;
                yield return routine.Current;
            }
            Finish();
        }

        private IEnumerator Transition(T newState)
        {
            if (_hasState)
            {
                var exit = Call(_handlers[State].Exit);
                if (exit != null)
                {
                    while (exit.MoveNext()) yield return exit.Current;
                }
            }
            LastState = _hasState ? State : newState;
            State = newState;
            _hasState = true;
            var enter = Call(_handlers[newState].Enter);
            if (enter != null)
            {
                while (enter.MoveNext()) yield return enter.Current;
            }
            if (Changed != null) Changed(newState);
        }

        private void Finish()
        {
            _inTransition = false;
            if (_hasQueued)
            {
                _hasQueued = false;
                ChangeState(_queued);
            }
        }

        private IEnumerator Call(MethodInfo method)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(_component, null) as IEnumerator;
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
