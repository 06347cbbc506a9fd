// A plain stand-in for the Unity engine, which does not run here: only the members that the game's
// scripts and the example host call, with no rendering, physics, sound or clock.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            // Only the name and tag are carried over, and the copy gets fresh components with
            // default fields, no children, no position and no active state. Unity copies field
            // values, children and transform, and names the copy with "(Clone)" appended.
            var copy = new GameObject(original.name) { tag = original.tag };
            foreach (Component component in original.components)
                copy.Attach((Component)System.Activator.CreateInstance(component.GetType()));
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject.kept.Add(target as GameObject ?? ((Component)target).gameObject);
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return GameObject.live.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its end at once: there is no clock to wait on.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
            return new Coroutine();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        /// <summary>
        /// Kept outside components, so GetComponent&lt;Transform&gt; gives null here, whereas Unity
        /// returns the transform.
        /// </summary>
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            live.Add(this);
        }

        public void SetActive(bool value)
        {
            bool enabling = value && !activeSelf;
            activeSelf = value;
            // OnEnable goes to every component that has it, enabled or not, and only when
            // activeSelf turns on. No OnDisable is sent. Unity sends OnEnable only to enabled
            // behaviours, follows parent activation, and calls OnDisable.
            if (enabling)
                foreach (Component component in components.ToList())
                    Call(component, "OnEnable", null);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            // Awake runs as soon as a component is added, even on an inactive object. Unity waits
            // until the object is first active.
            Call(component, "Awake", null);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => live.FirstOrDefault(o => o.tag == tag);

        /// <summary>Calls the method, public or not, on each component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (components.ToList().Count(c => Call(c, methodName, value)) == 0)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        static bool Call(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return false;
            method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Vector3 localScale = Vector3.one;

        public void SetParent(Transform parent)
        {
            this.parent = parent;
            parent.children.Add(this);
        }

        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 one => new Vector3(1, 1, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    /// <summary>A blank placeholder for the art: it has only a name.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds) { }
    }

    public class Coroutine { }

    /// <summary>Ints by key, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void Save() { }

        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static string bundleIdentifier = "com.example.platformer";
        public static int targetFrameRate;
        public static string loadedLevelName;

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit() => System.Environment.Exit(0);

        /// <summary>Destroys every live object that DontDestroyOnLoad does not keep; the host lays out the scene.</summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            GameObject.live.RemoveAll(o => !GameObject.kept.Contains(o));
            loadedLevelName = name;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
