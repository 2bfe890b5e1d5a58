// Stand-in for the Unity engine (UnityEngine.SceneManagement): plain, headless. Scenes are the host's registered builders.
namespace UnityEngine.SceneManagement
{
    /// <summary>A registered scene: its name; the build index is the registration order.</summary>
    public struct Scene
    {
        internal int m_index;

        public string name { get { return IsValid() ? EngineHost.s_scenes[m_index].Name : null; } }
        public bool IsValid() { return m_index >= 0 && m_index < EngineHost.s_scenes.Count; }

        public override bool Equals(object other) { return other is Scene && ((Scene)other).m_index == m_index; }
        public override int GetHashCode() { return m_index; }
    }

    /// <summary>Loads the host's scenes: LoadScene at the end of the frame, LoadSceneAsync held at 0.9 until activation is allowed.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { m_index = EngineHost.s_activeScene }; }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (!Valid(sceneBuildIndex)) return;
            EngineHost.s_pendingLoad = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Index(sceneName)); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!Valid(sceneBuildIndex)) return null;
            var op = new AsyncOperation { m_sceneIndex = sceneBuildIndex };
            EngineHost.s_asyncLoads.Add(op);
            return op;
        }

        /// <summary>Only one scene is ever loaded, and the last loaded scene cannot be unloaded: false.</summary>
        public static bool UnloadScene(string sceneName) { return false; }

        static int Index(string name)
        {
            int i = EngineHost.SceneIndex(name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return i < 0 ? -2 : i;
        }

        static bool Valid(int index)
        {
            if (index >= 0 && index < EngineHost.s_scenes.Count) return true;
            if (index != -2) Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
            return false;
        }
    }
}
