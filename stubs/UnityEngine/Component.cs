// Stand-in for the Unity engine (Component, Transform, MonoBehaviour): Awake on activation, Start,
// Update, coroutines and InvokeRepeating, run by EngineHost's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>()
    {
        for (Transform t = transform; t != null; t = t.parent) if (t.GetComponent<T>() is T found) return found;
        return default;
    }

    public T[] GetComponentsInChildren<T>() =>
        gameObject.activeInHierarchy ? gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray() : new T[0];

    internal virtual Component CloneTo(GameObject target)
    {
        // MemberwiseClone copies field values as they are, so a reference in the copy still points
        // where the original's does. Unity's Instantiate instead remaps references into the cloned
        // hierarchy.
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = target;
        target.components.Add(copy);
        return copy;
    }

    // What the renderer stand-in prints; null for nothing.
    internal virtual string Show() => null;
}

public class Transform : Component
{
    internal readonly List<Transform> children = new();
    public Transform parent { get; private set; }
    /// <summary>
    /// A plain field with no link to the parent, so moving a parent leaves its children in place.
    /// Unity's position is world space, worked out through the parents.
    /// </summary>
    public Vector3 position;
    public Vector3 localScale = Vector3.one;
    public Transform root => parent == null ? this : parent.root;

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
    }
}

public class Coroutine
{
    internal readonly Stack<IEnumerator> routines = new();
    internal float resumeTime;
    internal int steppedFrame;
}

public class MonoBehaviour : Component
{
    private List<Coroutine> coroutines = new();
    private List<(string method, float rate, float next)> invokes = new();
    internal bool awoken, started;

    internal void RunAwake()
    {
        if (!awoken) Call("Awake");
        awoken = true;
    }

    internal void Call(string method)
    {
        for (Type type = GetType(); type != null; type = type.BaseType)
        {
            MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (info == null) continue;
            info.Invoke(this, null);
            return;
        }
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new Coroutine();
        coroutine.routines.Push(routine);
        coroutines.Add(coroutine);
        Step(coroutine);
        return coroutine;
    }

    public void StopAllCoroutines() => coroutines.Clear();

    public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, repeatRate, Time.time + time));

    // To the next yield: null waits a frame, WaitForSeconds that long, an IEnumerator runs nested.
    private void Step(Coroutine coroutine)
    {
        coroutine.steppedFrame = EngineHost.FrameCount;
        while (coroutine.routines.TryPeek(out IEnumerator top))
        {
            if (!top.MoveNext()) coroutine.routines.Pop();
            else if (top.Current is IEnumerator nested) coroutine.routines.Push(nested);
            else
            {
                coroutine.resumeTime = top.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
                return;
            }
        }
        coroutines.Remove(coroutine);
    }

    // Deactivating or destroying the object stops its coroutines, as in Unity.
    internal void RunScheduled()
    {
        for (int i = 0; i < invokes.Count; i++)
        {
            var (method, rate, next) = invokes[i];
            if (!this || !gameObject.activeInHierarchy || Time.time < next) continue;
            invokes[i] = (method, rate, next + rate);
            Call(method);
        }
        foreach (Coroutine coroutine in coroutines.ToArray())
        {
            if (!this || !gameObject.activeInHierarchy) coroutines.Clear();
            else if (coroutines.Contains(coroutine) && coroutine.steppedFrame < EngineHost.FrameCount && Time.time >= coroutine.resumeTime) Step(coroutine);
        }
    }

    internal override Component CloneTo(GameObject target)
    {
        MonoBehaviour copy = (MonoBehaviour)base.CloneTo(target);
        copy.coroutines = new();
        copy.invokes = new();
        copy.awoken = copy.started = false;
        return copy;
    }
}
