using System;
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// One axle of a wheel car: its two wheel colliders, their visual wheels, and whether the axle
    /// drives and steers.
    /// </summary>
    [Serializable]
    public class AxleInfo
    {
        public WheelCollider leftWheel;
        public WheelCollider rightWheel;
        public Transform leftWheelVisual;
        public Transform rightWheelVisual;
        public bool motor;
        public bool steering;
    }
}
