// Stand-in for the Unity engine's small types: attributes, math, time, logging, saved preferences,
// the platform, key input and Resources. Only what the game scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class HeaderAttribute(string header) : Attribute { public readonly string header = header; }

public class SpaceAttribute(float height) : Attribute { public readonly float height = height; }

public class SerializeField : Attribute { }

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 zero => new(0, 0, 0);
    public static Vector3 one => new(1, 1, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

public static class Mathf
{
    public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Time
{
    /// <summary>
    /// Fixed at 1/30 s, so every frame counts the same time, unlike Unity, which measures each
    /// frame.
    /// </summary>
    public static float deltaTime => 1f / 30f;
    public static float time { get; internal set; }
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

public static class PlayerPrefs
{
    /// <summary>
    /// Kept in memory only, so values are lost when the process ends, unlike Unity's PlayerPrefs,
    /// which are saved to disk.
    /// </summary>
    private static readonly Dictionary<string, object> values = new();
    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) ? (int)v : defaultValue;
    public static void SetInt(string key, int value) => values[key] = value;
    public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) ? (string)v : defaultValue;
    public static void SetString(string key, string value) => values[key] = value;
    public static void DeleteAll() => values.Clear();
}

public enum RuntimePlatform { LinuxPlayer, Android }

public static class Application
{
    // The host sets it; the default is not Android.
    public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

    public static void OpenURL(string url)
    {
        EngineHost.LastOpenedURL = url;
        Debug.Log("OpenURL " + url);
    }
}

public enum KeyCode { Escape }

public static class Input
{
    public static bool GetKeyDown(KeyCode key) => EngineHost.KeysDown.Contains(key);
}

public static class Resources
{
    internal static readonly Dictionary<string, Object> assets = new();
    public static T Load<T>(string path) where T : Object => assets.GetValueOrDefault(path) as T;
}
