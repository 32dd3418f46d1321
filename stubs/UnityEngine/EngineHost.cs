// Stand-in for the Unity engine's host side: the build list, host-registered assets, key presses, the
// player loop at a fixed step and the renderer (a print of what the active objects show).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class EngineHost
{
    private static HashSet<KeyCode> pressed = new();

    public static string[] BuildScenes = new string[0];
    public static string LastOpenedURL { get; internal set; }
    public static int FrameCount { get; private set; }
    internal static HashSet<KeyCode> KeysDown { get; private set; } = new();

    // An asset for Resources.Load; a GameObject leaves the scene.
    public static void RegisterResource(string path, Object asset)
    {
        if (asset is GameObject go) Detach(go);
        Resources.assets[path] = asset;
    }

    private static void Detach(GameObject go)
    {
        GameObject.all.Remove(go);
        foreach (Transform child in go.transform.children) Detach(child.gameObject);
    }

    // The key is down during the next frame.
    public static void PressKey(KeyCode key) => pressed.Add(key);

    public static void Run(float seconds)
    {
        for (int i = 0; i < System.Math.Max(1, (int)System.Math.Round(seconds / Time.deltaTime)); i++) Frame();
    }

    private static void Frame()
    {
        FrameCount++;
        Time.time += Time.deltaTime;
        (KeysDown, pressed) = (pressed, new());
        SceneManager.ApplyPendingLoads();
        MonoBehaviour[] behaviours = GameObject.all.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();
        foreach (MonoBehaviour behaviour in behaviours.Where(b => b && b.gameObject.activeInHierarchy && !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (MonoBehaviour behaviour in behaviours.Where(b => b && b.gameObject.activeInHierarchy)) behaviour.Call("Update");
        foreach (MonoBehaviour behaviour in behaviours.Where(b => b)) behaviour.RunScheduled();
        KeysDown = new();
    }

    // One line for each active object that shows something: its path, then what it shows.
    public static string Render()
    {
        var lines = GameObject.all.Where(go => go.activeInHierarchy).Select(go =>
        {
            var shown = go.components.Select(c => c.Show()).Where(s => s != null).ToList();
            if (go.transform.localScale != Vector3.one) shown.Add("scale=" + go.transform.localScale);
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return shown.Count == 0 ? null : path + ": " + string.Join(" | ", shown);
        });
        return string.Concat(lines.Where(line => line != null).Select(line => line + "\n"));
    }

    public static void Reset()
    {
        SceneManager.Reset();
        Resources.assets.Clear();
        pressed.Clear();
        BuildScenes = new string[0];
        LastOpenedURL = null;
        Time.time = 0f;
    }
}
