// Stand-in for the Unity engine (UnityEngine.Object and GameObject): only what the game scripts and the
// example call, with Unity's null for destroyed objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null and is false, as in Unity.
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }
        public static bool operator ==(Object a, Object b) { return (!a || !b) ? (!a && !b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object obj ? this == obj : other == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static void Destroy(Object obj) { DestroyImmediate(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                obj.destroyed = true;
                ((Component)obj).gameObject.components.Remove((Component)obj);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyImmediate(child.gameObject);
            go.transform.SetParent(null);
            foreach (Component component in go.components) component.destroyed = true;
            go.destroyed = true;
            GameObject.all.Remove(go);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.scene = SceneManager.DontDestroyScene;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type)
        {
            return GameObject.all.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public sealed class GameObject : Object
    {
        // Every live object that belongs to a scene (prefab assets registered with Resources are not here).
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal int scene;

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name)
        {
            this.name = name;
            scene = SceneManager.SceneForNewObjects;
            transform = (Transform)AddComponent(typeof(Transform));
            all.Add(this);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (activeInHierarchy) AwakeAll();
        }

        private void AwakeAll()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.RunAwake();
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) child.gameObject.AwakeAll();
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour) behaviour.RunAwake();
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // Only active objects are found, as in Unity.
        public static GameObject Find(string name) { return all.FirstOrDefault(go => go.activeInHierarchy && go.name == name); }

        // Copies this object, its components and its children, inactive; Instantiate activates it.
        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name);
            copy.activeSelf = false;
            copy.transform.position = transform.position;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform))) component.CloneTo(copy);
            foreach (Transform child in transform.children.ToArray())
            {
                GameObject childCopy = child.gameObject.Copy();
                childCopy.transform.SetParent(copy.transform);
                childCopy.activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }
    }
}
