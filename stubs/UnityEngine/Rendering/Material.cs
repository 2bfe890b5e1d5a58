// Stand-in for the Unity engine (UnityEngine.Material): plain, state only.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Material source)
        {
            name = source.name;
        }

        // Host side: a plain material with that name.
        public Material(string name) { this.name = name; }
    }
}
