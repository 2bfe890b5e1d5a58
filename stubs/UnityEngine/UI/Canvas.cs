// Stand-in for the Unity engine (UnityEngine.Canvas, CanvasRenderer): plain, state only.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    public class CanvasRenderer : Component
    {
        [SerializeField] private Color m_Color = Color.white;

        public void SetAlpha(float alpha) { m_Color.a = alpha; }
        public float GetAlpha() { return m_Color.a; }
    }
}
