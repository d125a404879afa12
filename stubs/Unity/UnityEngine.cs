// Stand-in for the Unity engine (UnityEngine): not Unity. Plain objects and components in a tree,
// with the members the launcher's code calls; Host below plays Unity's player loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public enum FindObjectsInactive { Exclude, Include }
    public enum FindObjectsSortMode { None }
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Only a null reference is false here; Unity also treats a destroyed object as false.
        /// </summary>
        public static implicit operator bool(Object o) => !(o is null);

        public static T FindFirstObjectByType<T>(FindObjectsInactive findObjectsInactive) where T : Object =>
            Live<T>(findObjectsInactive == FindObjectsInactive.Include).FirstOrDefault();

        public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object => Live<T>(false).ToArray();

        static IEnumerable<T> Live<T>(bool includeInactive) =>
            GameObject.all.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; Unity's GameObject constructor adds a plain
            // Transform.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            Host.ActivationChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            // RequireComponent is not honoured here; Unity's AddComponent also adds the components
            // that attribute names.
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
                Host.Wake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive objects, this one included, are searched here; Unity's GetComponentInChildren
        /// without arguments skips them.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            return own != null ? own : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public T GetComponentInParent<T>() => SelfAndParents().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

        internal IEnumerable<GameObject> SelfAndParents()
        {
            for (Transform t = transform; t != null; t = t.parent)
                yield return t.gameObject;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(System.Collections.IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            Host.ActivationChanged(gameObject, was);
        }

        /// <summary>A child by name, or by a path of names such as "Images/Small".</summary>
        public Transform Find(string path) =>
            path.Split('/').Aggregate((Transform)this, (t, name) => t?.children.FirstOrDefault(c => c.name == name));
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchoredPosition { get; set; }
        public bool sendChildDimensionsChange { get; set; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        /// <summary>
        /// Any axis but 0 reads or writes y here; Unity's indexer throws for anything but 0 or 1.
        /// </summary>
        public float this[int axis] { get => axis == 0 ? x : y; set { if (axis == 0) x = value; else y = value; } }
        public override string ToString() => $"({x}, {y})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        /// <summary>
        /// Components print as 0 to 255 here; Unity's Color.ToString prints them as 0 to 1 values
        /// with decimals.
        /// </summary>
        public override string ToString() => $"RGBA({Math.Round(r * 255)}, {Math.Round(g * 255)}, {Math.Round(b * 255)}, {Math.Round(a * 255)})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public class Sprite : Object { }

    public static class Resources
    {
        /// <summary>An asset named by its path when a placeholder file Resources/PATH.png ships with the build, else null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
                return null;
            T asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the URL; Unity's OpenURL hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Time
    {
        /// <summary>Set by the host before each frame.</summary>
        public static float deltaTime { get; set; }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class JsonUtility
    {
        /// <summary>Reads public fields, as Unity's serializer does.</summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public static void ForceUpdateCanvases() => Host.LayoutPass();
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
        public bool interactable { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteAlways : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public struct DrivenRectTransformTracker
    {
        public void Clear() { }
    }
}
