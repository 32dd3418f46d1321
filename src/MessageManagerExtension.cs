/*
 * Shows a message through the MessageManager singleton, and silently does nothing if none is
 * awake.
 */
using UnityEngine;

public static class MessageManagerExtension
{
    public static void ShowMessage(this MonoBehaviour mono, string message)
    {
        if (Singleton<MessageManager>.InstanceAwake() == null)
            return;

        Singleton<MessageManager>.Instance.ShowMessage(message);
    }
}
