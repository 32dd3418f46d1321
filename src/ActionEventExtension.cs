using System;
using System.Collections.Generic;
using UnityEngine;

// Dispatches action events to the behaviours that registered for them; a destroyed listener is dropped
// and not called.
public static class ActionEventExtension
{
    private static readonly List<(MonoBehaviour owner, ActionEnums.ActionID id, Action<object> callback)> _Listeners = new();

    public static void RegisterActionEvent(this MonoBehaviour mono, ActionEnums.ActionID id, Action<object> callback)
    {
        _Listeners.Add((mono, id, callback));
    }

    public static void PostActionEvent(this MonoBehaviour mono, ActionEnums.ActionID id, object data)
    {
        _Listeners.RemoveAll(listener => listener.owner == null);
        foreach (var listener in _Listeners.ToArray())
        {
            if (listener.id == id)
            {
                listener.callback(data);
            }
        }
    }
}
