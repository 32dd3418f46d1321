/*
 * Sends game log messages to Unity's Debug.Log.
 */
using UnityEngine;

public static class LogGame
{
    public static void Log(string message)
    {
        Debug.Log(message);
    }
}
