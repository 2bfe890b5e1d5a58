// Stand-in for the Unity engine (UnityEngine.Light, LightType, LightShadows): plain, state only.
namespace UnityEngine
{
    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2
    }

    public enum LightShadows
    {
        None = 0,
        /// <summary>
        /// Unity also has Hard = 1 between these; this stub lacks it.
        /// </summary>
        Soft = 2
    }

    public class Light : Behaviour
    {
        [SerializeField] private LightType m_Type = LightType.Point;
        [SerializeField] private float m_Intensity = 1f;
        [SerializeField] private LightShadows m_Shadows = LightShadows.None;

        public LightType type { get { return m_Type; } set { m_Type = value; } }
        public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
        public LightShadows shadows { get { return m_Shadows; } set { m_Shadows = value; } }
    }
}
