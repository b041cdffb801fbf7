// Stand-in for the Unity engine (UnityEngine): the members these scripts call, and the player's part
// that the example needs: Start once and Update every frame by reflection, keys down for one frame,
// coroutines run to their end at once. Unity itself does not run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public enum KeyCode
    {
        Return,
        Escape,
        Delete,
        F1
    }

    public class Object
    {
        public string name;

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.All.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Copies a GameObject with its components and children; listeners added at run time are not copied.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            foreach (Component component in source.components.Skip(1))
                copy.Add(component.Clone());
            foreach (Transform child in source.transform)
                Instantiate(child.gameObject).transform.SetParent(copy.transform);
            return copy as T;
        }

        public static void Destroy(Object obj)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.SetActive(false);
            gameObject.transform.SetParent(null);
            GameObject.All.Remove(gameObject);
        }
    }

    public class Sprite : Object
    {
    }

    public class GameObject : Object
    {
        internal static List<GameObject> All = new List<GameObject>();
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            All.Add(this);
            Add(new RectTransform());
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            value?.children.Add(this);
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
                found = found?.children.FirstOrDefault(c => c.gameObject.name == part);
            return found;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform
    {
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Each yield passes at once: the stand-in's web requests are done when they return.
            while (routine.MoveNext())
            {
            }
        }
    }

    public static class Input
    {
        internal static KeyCode[] down = new KeyCode[0];

        public static bool anyKeyDown => down.Length > 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    /// <summary>
    /// The player loop: each frame runs Start once on every active behaviour that hasn't started, then
    /// Update on every active behaviour, with the given keys down for that frame alone.
    /// </summary>
    public static class Player
    {
        // Drops the objects of the scene before, as loading a scene does.
        public static void NewScene() => GameObject.All.Clear();

        public static void Frame(params KeyCode[] keys)
        {
            Input.down = keys;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                Call(behaviour, "Update");
            Input.down = new KeyCode[0];
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}
