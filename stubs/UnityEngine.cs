// A plain stand-in for the Unity engine: only the members that the scripts in src/ and the example
// call. Objects, messages, PlayerPrefs and time are kept in memory; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = GameObject.all.Where(g => g.activeSelf)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            foreach (Component component in components.ToArray())
            {
                call(component, value ? "OnEnable" : "OnDisable", null);
            }
            // Start runs here, right after OnEnable, unlike in Unity, which calls Start later,
            // before the first Update.
            foreach (Component component in components.Where(c => value && !c.started).ToArray())
            {
                component.started = true;
                call(component, "Start", null);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            if (activeSelf)
            {
                foreach (Component component in components.ToArray())
                {
                    received |= call(component, methodName, value);
                }
            }
            if (!received) Console.WriteLine($"SendMessage {methodName} has no receiver!");
        }

        static bool call(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName,
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            return method != null;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike in Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            all.FirstOrDefault(g => g.activeSelf && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool started;

        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class MonoBehaviour : Component { }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Settable and stays true until code clears it, unlike in Unity, where it is read-only and
        /// turns false once the clip ends.
        /// </summary>
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }
}
