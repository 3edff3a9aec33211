// Stand-in for UnityEngine.SceneManagement (Unity engine): scenes are built by the host's SceneBuilder; loads apply at the next frame.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        readonly string m_Name;
        readonly int m_BuildIndex;
        internal Scene(string name, int buildIndex) { m_Name = name; m_BuildIndex = buildIndex; }

        public string name => m_Name ?? "";
        public int buildIndex => m_BuildIndex;
        public string path => "Assets/Scenes/" + name + ".unity";
        public bool isLoaded => m_Name != null;
        public int handle => m_BuildIndex;
        public bool IsValid() => m_Name != null;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            var l = new List<GameObject>();
            bool ddol = m_Name == "DontDestroyOnLoad";
            foreach (var go in Engine.Roots) if (go.m_DontDestroy == ddol) l.Add(go);
            return l.ToArray();
        }
        public bool Equals(Scene other) => m_Name == other.m_Name;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => (m_Name ?? "").GetHashCode();
        public static bool operator ==(Scene a, Scene b) => a.Equals(b);
        public static bool operator !=(Scene a, Scene b) => !a.Equals(b);
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>
        /// Always 1 in this stub, even after additive loads; Unity counts every loaded scene.
        /// </summary>
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => Engine.BuildScenes.Count;

        public static Scene GetActiveScene() => Engine.s_ActiveScene;
        /// <summary>
        /// The index is ignored and the active scene is returned for any value, unlike Unity, which
        /// returns the loaded scene at that index.
        /// </summary>
        public static Scene GetSceneAt(int index) => Engine.s_ActiveScene;
        public static Scene GetSceneByName(string name) => name == Engine.s_ActiveScene.name ? Engine.s_ActiveScene : default(Scene);
        public static Scene GetSceneByBuildIndex(int buildIndex) => buildIndex == Engine.s_ActiveScene.buildIndex ? Engine.s_ActiveScene : default(Scene);
        /// <summary>
        /// Changes nothing and only reports whether the scene is already active, unlike Unity,
        /// which makes the given loaded scene active.
        /// </summary>
        public static bool SetActiveScene(Scene scene) => scene == Engine.s_ActiveScene;

        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName, LoadSceneMode.Single, null);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.RequestScene(sceneName, mode, null);
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => Engine.RequestScene(Engine.SceneNameOf(sceneBuildIndex), mode, null);
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Engine.RequestScene(sceneName, mode, op);
            return op;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(Engine.SceneNameOf(sceneBuildIndex), LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(Engine.SceneNameOf(sceneBuildIndex), mode);
        /// <summary>
        /// Finishes at once, unloads nothing and raises no sceneUnloaded, unlike Unity, which
        /// unloads the scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName) { var op = new AsyncOperation(); op.SetDone(); return op; }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { var op = new AsyncOperation(); op.SetDone(); return op; }

        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode, Scene old)
        {
            if (mode == LoadSceneMode.Single)
            {
                try { activeSceneChanged?.Invoke(old, scene); } catch (Exception e) { Debug.LogException(e); }
            }
            var h = sceneLoaded;
            if (h == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> d in h.GetInvocationList())
            {
                try { d(scene, mode); } catch (Exception e) { Debug.LogException(e); }
            }
        }
        internal static void RaiseUnloaded(Scene scene)
        {
            try { sceneUnloaded?.Invoke(scene); } catch (Exception e) { Debug.LogException(e); }
        }
        internal static void ClearHandlers() { sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null; }
    }
}
