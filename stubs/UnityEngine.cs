// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI): only the objects and
// services that the game's scripts call, plus the player loop that a console host drives in the
// Unity player's place. Nothing is drawn and no sound plays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    /// <summary>Holds Euler angles only.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in GetComponents<MonoBehaviour>())
                Player.Call(behaviour, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Player.Objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        /// <summary>Throws for an index past the children, as Unity does.</summary>
        public Transform GetChild(int index) => children[index];
        public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Calls the method by name after the given seconds of scaled game time.</summary>
        public void Invoke(string methodName, float time) => Player.Invokes.Add((this, methodName, Player.Time + time));
    }

    public class Collider : Component { }

    public class AudioClip { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Player.FrameSeconds * timeScale;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>True in the one frame in which the host releases the key.</summary>
        public static bool GetKeyUp(KeyCode key) => Player.Released == key;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName => Player.Scenes[loadedLevel].name;
        public static void LoadLevel(int index) => Player.Pending = index;
        public static void LoadLevel(string name) => Player.Pending = Array.FindIndex(Player.Scenes, s => s.name == name);
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Player.Quit = true;
        }
    }

    /// <summary>
    /// The Unity player's loop. The host gives the scenes in build order, each with the code that
    /// builds its objects, and runs frames of the length it chooses.
    /// </summary>
    public static class Player
    {
        /// <summary>The loaded scene's objects.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        /// <summary>The key that the host releases in the next frame.</summary>
        public static KeyCode? Released;
        /// <summary>Set by Application.Quit; the host ends its run.</summary>
        public static bool Quit;
        internal static (string name, Action build)[] Scenes;
        internal static readonly List<(MonoBehaviour target, string method, double due)> Invokes = new List<(MonoBehaviour, string, double)>();
        internal static double Time;
        internal static float FrameSeconds;
        internal static int? Pending;

        public static void Run(params (string name, Action build)[] buildOrder)
        {
            Scenes = buildOrder;
            Quit = false;
            Released = null;
            Load(0);
        }

        static void Load(int index)
        {
            Objects.Clear();
            Invokes.Clear();
            Pending = null;
            Application.loadedLevel = index;
            Scenes[index].build();
        }

        /// <summary>
        /// Start on each new behaviour of an active object, Update on each, the Invokes that have come
        /// due, then a requested scene load.
        /// </summary>
        public static void Frame(float seconds)
        {
            FrameSeconds = seconds;
            Time += seconds * UnityEngine.Time.timeScale;
            foreach (var behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Live().Where(b => b.started))
                Call(behaviour, "Update");
            foreach (var due in Invokes.Where(i => i.due <= Time).ToList())
            {
                Invokes.Remove(due);
                Call(due.target, due.method);
            }
            Released = null;
            if (Pending is int next)
                Load(next);
        }

        static List<MonoBehaviour> Live() =>
            Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        /// <summary>
        /// Calls a method by name, private ones too; what it throws is printed on one line, as Unity
        /// logs it and goes on.
        /// </summary>
        public static void Call(object target, string method, params object[] args)
        {
            try
            {
                target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
