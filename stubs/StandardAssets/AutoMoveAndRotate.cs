// Stand-in for Unity Standard Assets (UnityStandardAssets.Utility.AutoMoveAndRotate): moves and rotates its object each frame.
using System;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// While enabled, each frame moves its object by moveUnitsPerSecond and turns it by
    /// rotateDegreesPerSecond (each in its own Space), times the frame's time (unscaled when
    /// ignoreTimescale).
    /// </summary>
    public class AutoMoveAndRotate : MonoBehaviour
    {
        public Vector3andSpace moveUnitsPerSecond;
        public Vector3andSpace rotateDegreesPerSecond;
        public bool ignoreTimescale;

        private void Update()
        {
            float dt = ignoreTimescale ? Time.unscaledDeltaTime : Time.deltaTime;
            if (moveUnitsPerSecond != null) transform.Translate(moveUnitsPerSecond.value * dt, moveUnitsPerSecond.space);
            if (rotateDegreesPerSecond != null) transform.Rotate(rotateDegreesPerSecond.value * dt, rotateDegreesPerSecond.space);
        }

        [Serializable]
        public class Vector3andSpace
        {
            public Vector3 value;
            public Space space = Space.Self;
        }
    }
}
