// Stand-in for the Unity engine (UnityEngine.SceneManagement): plain, headless. Scenes are the host's registered builders.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    /// <summary>A registered scene: name and build index (registration order).</summary>
    public struct Scene
    {
        internal int m_index;

        public string name { get { return IsValid() ? EngineHost.s_scenes[m_index].Name : null; } }
        public int buildIndex { get { return IsValid() ? m_index : -1; } }
        public bool isLoaded { get { return IsValid() && m_index == EngineHost.s_activeScene; } }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        public bool IsValid() { return m_index >= 0 && m_index < EngineHost.s_scenes.Count; }

        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            if (!isLoaded) return list.ToArray();
            foreach (var go in EngineHost.s_objects)
                if (!go.m_destroyed && go.m_transform.m_parent == null && !go.m_dontDestroy) list.Add(go);
            return list.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.m_index == b.m_index; }
        public static bool operator !=(Scene a, Scene b) { return a.m_index != b.m_index; }
        public override bool Equals(object other) { return other is Scene && ((Scene)other).m_index == m_index; }
        public override int GetHashCode() { return m_index; }
    }

    /// <summary>Loads the host's scenes: LoadScene at the end of the frame, LoadSceneAsync held at 0.9 until activation is allowed.</summary>
    public static class SceneManager
    {
        public static int sceneCount { get { return EngineHost.s_activeScene >= 0 ? 1 : 0; } }
        public static int sceneCountInBuildSettings { get { return EngineHost.s_scenes.Count; } }

        public static Scene GetActiveScene() { return new Scene { m_index = EngineHost.s_activeScene }; }
        public static Scene GetSceneAt(int index) { return GetActiveScene(); }
        public static Scene GetSceneByName(string name) { return new Scene { m_index = EngineHost.SceneIndex(name) }; }
        public static Scene GetSceneByBuildIndex(int buildIndex) { return new Scene { m_index = buildIndex }; }

        public static void LoadScene(string sceneName) { LoadScene(Index(sceneName)); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(Index(sceneName)); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (!Valid(sceneBuildIndex)) return;
            EngineHost.s_pendingLoad = sceneBuildIndex;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Index(sceneName)); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(Index(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadSceneAsync(sceneBuildIndex); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            if (!Valid(sceneBuildIndex)) return null;
            var op = new AsyncOperation { m_sceneIndex = sceneBuildIndex };
            EngineHost.s_asyncLoads.Add(op);
            return op;
        }

        /// <summary>Only one scene is ever loaded, and the last loaded scene cannot be unloaded: false.</summary>
        public static bool UnloadScene(string sceneName) { return false; }
        public static bool UnloadScene(int sceneBuildIndex) { return false; }
        public static bool UnloadScene(Scene scene) { return false; }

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
