// Stand-in for the Unity engine's SceneManager. The build list is EngineHost.BuildScenes and the host
// builds each scene's objects in sceneLoaded. As in Unity, LoadScene takes effect on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; }
        public string name { get { return buildIndex >= 0 ? EngineHost.BuildScenes[buildIndex] : null; } }
        internal Scene(int buildIndex) { this.buildIndex = buildIndex; }
    }

    public static class SceneManager
    {
        internal const int DontDestroyScene = -2;
        private static readonly List<int> loaded = new List<int>();
        private static readonly List<KeyValuePair<int, LoadSceneMode>> pending = new List<KeyValuePair<int, LoadSceneMode>>();
        private static int active = -1;
        private static int building = -1;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // The objects that the host builds while a scene loads belong to that scene.
        internal static int SceneForNewObjects { get { return building >= 0 ? building : active; } }

        public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName)); }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.BuildScenes.Length) throw new ArgumentException("Scene " + sceneBuildIndex + " is not in the build list");
            pending.Add(new KeyValuePair<int, LoadSceneMode>(sceneBuildIndex, mode));
        }

        public static void UnloadSceneAsync(string sceneName)
        {
            int index = IndexOf(sceneName);
            DestroyRoots(scene => scene == index);
            loaded.Remove(index);
            if (active == index) active = loaded.Count > 0 ? loaded[0] : -1;
        }

        public static Scene GetActiveScene() { return new Scene(active); }

        public static Scene GetSceneByBuildIndex(int buildIndex) { return new Scene(buildIndex); }

        public static bool SetActiveScene(Scene scene)
        {
            if (!loaded.Contains(scene.buildIndex)) return false;
            active = scene.buildIndex;
            return true;
        }

        private static int IndexOf(string sceneName)
        {
            int index = Array.IndexOf(EngineHost.BuildScenes, sceneName);
            if (index < 0) throw new ArgumentException("Scene '" + sceneName + "' is not in the build list");
            return index;
        }

        private static void DestroyRoots(Func<int, bool> inScene)
        {
            foreach (GameObject go in GameObject.all.Where(go => go.transform.parent == null && inScene(go.scene)).ToArray()) Object.DestroyImmediate(go);
        }

        // Called at the start of each frame: a single load destroys all but the DontDestroyOnLoad objects.
        internal static void ApplyPendingLoads()
        {
            KeyValuePair<int, LoadSceneMode>[] loads = pending.ToArray();
            pending.Clear();
            foreach (KeyValuePair<int, LoadSceneMode> load in loads)
            {
                if (load.Value == LoadSceneMode.Single)
                {
                    DestroyRoots(scene => scene != DontDestroyScene);
                    loaded.Clear();
                    active = load.Key;
                }
                loaded.Add(load.Key);
                building = load.Key;
                try { sceneLoaded?.Invoke(new Scene(load.Key), load.Value); }
                finally { building = -1; }
            }
        }

        internal static void Reset()
        {
            DestroyRoots(scene => true);
            loaded.Clear();
            pending.Clear();
            active = -1;
            sceneLoaded = null;
        }
    }
}
