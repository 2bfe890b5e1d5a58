using System;
using UnityEngine.Events;

namespace Assets.Scripts.EventClasses
{
    /// <summary>
    /// Raised with a changed integer value.
    /// </summary>
    [Serializable]
    public class ValueEvent : UnityEvent<int>
    {
    }
}
