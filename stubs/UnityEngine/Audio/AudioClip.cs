// Stand-in for the Unity engine (UnityEngine.AudioClip, UnityEngine.AudioListener): plain, state only, no sound.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] private float m_Length;

        // Seconds.
        public float length { get { return m_Length; } }

        // Host side: a silent placeholder clip of that name and length in seconds.
        public static AudioClip Create(string name, float length)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = length;
            return clip;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
