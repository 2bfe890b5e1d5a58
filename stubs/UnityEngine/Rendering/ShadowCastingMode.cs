// Stand-in for the Unity engine (UnityEngine.Rendering enums): plain, state only.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1
    }
}
