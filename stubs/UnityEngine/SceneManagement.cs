// Stand-in for the Unity engine's SceneManager. The build list is EngineHost.BuildScenes and the host
// builds each scene's objects in sceneLoaded. As in Unity, LoadScene takes effect on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }

public record struct Scene(int buildIndex)
{
    public string name => buildIndex >= 0 ? EngineHost.BuildScenes[buildIndex] : null;
}

public static class SceneManager
{
    internal const int DontDestroyScene = -2;
    private static readonly List<int> loaded = new();
    private static readonly List<(int index, LoadSceneMode mode)> pending = new();
    private static int active = -1, building = -1;

    public static event Action<Scene, LoadSceneMode> sceneLoaded;

    // The objects that the host builds while a scene loads belong to that scene.
    internal static int SceneForNewObjects => building >= 0 ? building : active;

    public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName));

    public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);

    public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => pending.Add((sceneBuildIndex, mode));

    public static void UnloadSceneAsync(string sceneName)
    {
        int index = IndexOf(sceneName);
        DestroyRoots(scene => scene == index);
        loaded.Remove(index);
        if (active == index) active = loaded.Count > 0 ? loaded[0] : -1;
    }

    public static Scene GetActiveScene() => new(active);

    public static Scene GetSceneByBuildIndex(int buildIndex) => new(buildIndex);

    public static bool SetActiveScene(Scene scene)
    {
        if (loaded.Contains(scene.buildIndex)) active = scene.buildIndex;
        return active == scene.buildIndex;
    }

    private static int IndexOf(string sceneName)
    {
        int index = Array.IndexOf(EngineHost.BuildScenes, sceneName);
        return index >= 0 ? index : throw new ArgumentException($"Scene '{sceneName}' is not in the build list");
    }

    private static void DestroyRoots(Func<int, bool> inScene)
    {
        foreach (GameObject go in GameObject.all.Where(go => go.transform.parent == null && inScene(go.scene)).ToArray()) Object.DestroyImmediate(go);
    }

    // At the start of each frame: a single load first destroys all but the DontDestroyOnLoad objects.
    internal static void ApplyPendingLoads()
    {
        var loads = pending.ToArray();
        pending.Clear();
        foreach (var load in loads)
        {
            if (load.mode == LoadSceneMode.Single)
            {
                DestroyRoots(scene => scene != DontDestroyScene);
                loaded.Clear();
                active = load.index;
            }
            loaded.Add(load.index);
            building = load.index;
            try { sceneLoaded?.Invoke(new Scene(load.index), load.mode); }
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
