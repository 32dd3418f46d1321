// Stand-in for the Unity engine (Component, Transform, MonoBehaviour): Awake on activation, Start,
// Update, coroutines and InvokeRepeating, run by EngineHost's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (gameObject.activeInHierarchy) Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found)
        {
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children.Where(c => c.gameObject.activeSelf)) Collect(child, found);
        }

        internal virtual void CloneTo(GameObject target)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            target.components.Add(copy);
        }

        // What the renderer stand-in prints for this component; null when it shows nothing.
        internal virtual string Show() { return null; }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public Transform root { get { return parent == null ? this : parent.root; } }

        public void SetParent(Transform newParent)
        {
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        internal float resumeTime;
        internal int steppedFrame;
    }

    public class MonoBehaviour : Component
    {
        private class Repeating { public string method; public float nextTime; public float rate; }

        private List<Coroutine> coroutines = new List<Coroutine>();
        private List<Repeating> invokes = new List<Repeating>();
        internal bool awoken;
        internal bool started;

        internal void RunAwake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        // Unity finds the message methods by name, private ones too.
        internal void Call(string method)
        {
            for (Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (info == null) continue;
                try { info.Invoke(this, null); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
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

        public void StopAllCoroutines() { coroutines.Clear(); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            invokes.Add(new Repeating { method = methodName, nextTime = Time.time + time, rate = repeatRate });
        }

        // Runs the routine to its next yield: null waits a frame, WaitForSeconds waits that long, an
        // IEnumerator runs nested before the routine goes on.
        private void Step(Coroutine coroutine)
        {
            coroutine.steppedFrame = EngineHost.FrameCount;
            while (coroutine.routines.Count > 0)
            {
                IEnumerator top = coroutine.routines.Peek();
                if (!top.MoveNext())
                {
                    coroutine.routines.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    coroutine.routines.Push(nested);
                    continue;
                }
                WaitForSeconds wait = top.Current as WaitForSeconds;
                coroutine.resumeTime = wait == null ? 0f : Time.time + wait.seconds;
                return;
            }
            coroutines.Remove(coroutine);
        }

        // One frame of this behaviour's invokes and coroutines.
        internal void RunScheduled()
        {
            foreach (Repeating repeating in invokes.ToArray())
            {
                if (!this || !gameObject.activeInHierarchy || Time.time < repeating.nextTime) continue;
                repeating.nextTime += repeating.rate;
                Call(repeating.method);
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                // Deactivating or destroying the object stops its coroutines, as in Unity.
                if (!this || !gameObject.activeInHierarchy)
                {
                    coroutines.Clear();
                    return;
                }
                if (coroutines.Contains(coroutine) && coroutine.steppedFrame < EngineHost.FrameCount && Time.time >= coroutine.resumeTime) Step(coroutine);
            }
        }

        internal override void CloneTo(GameObject target)
        {
            base.CloneTo(target);
            MonoBehaviour copy = (MonoBehaviour)target.components[target.components.Count - 1];
            copy.coroutines = new List<Coroutine>();
            copy.invokes = new List<Repeating>();
            copy.awoken = copy.started = false;
        }
    }
}
