/*
 * Gives every MonoBehaviour shorthand overloads that fill in defaults (no callbacks, empty
 * message) and forward to one private loader. The loader hands the scene to the LoadingManager
 * singleton when one is awake, and otherwise falls back to a plain Unity scene load.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;

public static class LoadingManagerExtension
{
    public static LoadingManager ExecuteLoading(this MonoBehaviour mono, SceneEnums.SceneID sceneID)
    {
        // The mono receiver is never read; it only makes these overloads callable as extension
        // methods.
        return ExecuteLoading(SceneEnums.GetSceneString(sceneID), null, null, string.Empty);
    }

    public static LoadingManager ExecuteLoading(this MonoBehaviour mono, SceneEnums.SceneID sceneID, Action onEnd)
    {
        return ExecuteLoading(SceneEnums.GetSceneString(sceneID), null, onEnd, string.Empty);
    }

    public static LoadingManager ExecuteLoading(this MonoBehaviour mono, string scene)
    {
        return ExecuteLoading(scene, null, null, string.Empty);
    }

    public static LoadingManager ExecuteLoading(this MonoBehaviour mono, string scene, string message)
    {
        return ExecuteLoading(scene, null, null, message);
    }

    public static LoadingManager ExecuteLoading(this MonoBehaviour mono, string scene, Action onStart)
    {
        return ExecuteLoading(scene, onStart, null, string.Empty);
    }

    public static LoadingManager ExecuteLoading(this MonoBehaviour mono, string scene, Action onStart, Action onEnd)
    {
        return ExecuteLoading(scene, onStart, onEnd, string.Empty);
    }

    private static LoadingManager ExecuteLoading(string scene, Action onStart, Action onEnd, string message)
    {
        // On this path the manager is returned, and it owns the callbacks and shows the message.
        if (Singleton<LoadingManager>.InstanceAwake() != null)
        {
            return Singleton<LoadingManager>.Instance.RegisterEvent(onStart, onEnd).Execute(scene, true, true, message);
        }
        if (onStart != null)
        {
            onStart();
        }
        // Unity completes LoadScene on the next frame, so onEnd runs before the new scene is
        // actually active. The message is not shown on this path.
        SceneManager.LoadScene(scene);
        if (onEnd != null)
        {
            onEnd();
        }
        LogGame.Log("[Loading Manager] Loading with default scene load system!");
        // Callers must expect null whenever the fallback path ran.
        return null;
    }
}
