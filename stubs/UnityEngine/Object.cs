// Stand-in for the Unity engine (UnityEngine.Object and GameObject): only what the game scripts and the
// example call, with Unity's null for destroyed objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    // A destroyed object compares equal to null and is false, as in Unity.
    public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;
    public static bool operator ==(Object a, Object b) => (!a || !b) ? (!a && !b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// This stub copies only the original's own components and ignores the rotation, whereas Unity
    /// clones the whole hierarchy, children included, and applies the rotation.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = new GameObject(original.name + "(Clone)") { activeSelf = false };
        (copy.transform.position, copy.transform.localScale) = (position, original.transform.localScale);
        foreach (Component component in original.components.Where(c => c is not Transform)) component.CloneTo(copy);
        copy.SetActive(original.activeSelf);
        return copy;
    }

    /// <summary>
    /// Unlike Unity, which delays destruction until the end of the current frame, this stub
    /// destroys the object at once.
    /// </summary>
    public static void Destroy(Object obj) => DestroyImmediate(obj);

    public static void DestroyImmediate(Object obj)
    {
        if (!obj) return;
        // In this stub a component passed here throws an invalid cast, whereas Unity removes just
        // that component.
        GameObject go = (GameObject)obj;
        foreach (Transform child in go.transform.children.ToArray()) DestroyImmediate(child.gameObject);
        go.transform.SetParent(null);
        foreach (Object o in go.components.Append<Object>(go)) o.destroyed = true;
        GameObject.all.Remove(go);
    }

    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? ((Component)target).gameObject;
        go.transform.root.gameObject.scene = SceneManager.DontDestroyScene;
    }

    public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

    public static Object FindObjectOfType(Type type) =>
        GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
}

public sealed class GameObject : Object
{
    internal static readonly List<GameObject> all = new();
    internal readonly List<Component> components = new();
    internal int scene = SceneManager.SceneForNewObjects;

    public Transform transform { get; }
    public bool activeSelf { get; internal set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        transform = (Transform)AddComponent(typeof(Transform));
        all.Add(this);
    }

    // Awake runs when the object becomes active in the hierarchy.
    public void SetActive(bool value)
    {
        if (activeSelf == value) return;
        activeSelf = value;
        if (activeInHierarchy) AwakeAll();
    }

    private void AwakeAll()
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.RunAwake();
        foreach (Transform child in transform.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.AwakeAll();
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        Component component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        if (component is MonoBehaviour behaviour && activeInHierarchy) behaviour.RunAwake();
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => all.FirstOrDefault(go => go.activeInHierarchy && go.name == name);
}
