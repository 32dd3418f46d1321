using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dispatches action events to the behaviours that registered for them. A destroyed listener is
/// dropped and not called.
/// </summary>
public static class ActionEventExtension
{
    private class Listener
    {
        public MonoBehaviour owner;
        public ActionEnums.ActionID id;
        public Action<object> callback;
    }

    private static readonly List<Listener> _Listeners = new List<Listener>();

    public static void RegisterActionEvent(this MonoBehaviour mono, ActionEnums.ActionID id, Action<object> callback)
    {
        _Listeners.Add(new Listener { owner = mono, id = id, callback = callback });
    }

    public static void PostActionEvent(this MonoBehaviour mono, ActionEnums.ActionID id, object data)
    {
        _Listeners.RemoveAll(listener => listener.owner == null);
        foreach (Listener listener in _Listeners.ToArray())
        {
            if (listener.id == id)
            {
                listener.callback(data);
            }
        }
    }
}
