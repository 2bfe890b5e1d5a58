/*
 * Pairs a component with a callback that takes one object argument.
 */
using System;
using UnityEngine;

namespace Assets
{
    public class Listener
    {
        public Component Component;
        public Action<object> Action;
    }
}
