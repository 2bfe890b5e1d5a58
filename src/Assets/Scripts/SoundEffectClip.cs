/*
 * Serializable holder for a single audio clip, editable in the Inspector.
 */
using UnityEngine;

namespace Assets.Scripts
{
    [System.Serializable]
    public class SoundEffectClip
    {
        public AudioClip Clip;
    }
}
