using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// Game-wide events: Post calls every listener added for that event with the options. A
    /// listener whose component has been destroyed is dropped, not called.
    /// </summary>
    public static class Events
    {
        private static readonly Dictionary<EventEnum, List<Listener>> _listeners = new Dictionary<EventEnum, List<Listener>>();

        public static void AddListener(Component component, EventEnum eventEnum, Action<object> action)
        {
            List<Listener> list;
            if (!_listeners.TryGetValue(eventEnum, out list))
            {
                list = new List<Listener>();
                _listeners.Add(eventEnum, list);
            }
            list.Add(new Listener { Component = component, Action = action });
        }

        public static void Post(object sender, EventEnum eventEnum, object options = null)
        {
            List<Listener> list;
            if (!_listeners.TryGetValue(eventEnum, out list))
                return;

            // Destroyed components compare equal to null; they are removed before the calls, and
            // the calls run on a copy so a listener may add or post while being called.
            list.RemoveAll(o => o.Component == null);
            foreach (var listener in list.ToArray())
            {
                if (listener.Component == null)
                    continue;
                listener.Action(options);
            }
        }
    }
}
