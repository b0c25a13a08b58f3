// Stand-in for the Unity engine (UnityEngine), which this project does not have: a plain scene of
// objects and components with only the members that the player's scripts call, so that they run
// outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
#pragma warning disable 660, 661
    /// <summary>
    /// Base of all engine objects. As in the engine, a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        bool destroyed;

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            obj.destroyed = true;
            GameObject.scene.Remove(obj as GameObject);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = ReferenceEquals(a, null) || a.destroyed;
            bool bGone = ReferenceEquals(b, null) || b.destroyed;
            return aGone && bGone || ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }
    }
#pragma warning restore 660, 661

    /// <summary>
    /// An object of the scene: a name, a transform, components and an active flag.
    /// </summary>
    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public string name;
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found != null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// Adds a component and runs its Awake, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (awake != null)
            {
                awake.Invoke(component, null);
            }
            return component;
        }

        /// <summary>
        /// Finds an active object by its path from a root object, such as "Root/Child".
        /// </summary>
        public static GameObject Find(string name)
        {
            IEnumerable<Transform> roots = scene.Select(obj => obj.transform).Where(t => t.parent == null);
            Transform found = Transform.FindPath(roots, name, true);
            return found == null ? null : found.gameObject;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the coroutine to its end at once: a WaitForSeconds is waited out, and a WWW has
        /// finished when it is made.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                if (wait != null)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(wait.seconds));
                }
            }
        }
    }

    /// <summary>
    /// Position and rotation in the hierarchy, without scale or rotation of the children.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTra;

        public string name { get { return gameObject.name; } }
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTra; }
            set
            {
                if (parentTra != null)
                {
                    parentTra.children.Remove(this);
                }
                parentTra = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// Finds a child, active or not, by its path below this transform, such as "Group/Child".
        /// </summary>
        public Transform FindChild(string name)
        {
            return FindPath(children, name, false);
        }

        internal static Transform FindPath(IEnumerable<Transform> level, string path, bool activeOnly)
        {
            Transform found = null;
            foreach (string part in path.Split('/'))
            {
                found = level.FirstOrDefault(t => t.name == part && (t.gameObject.activeSelf || !activeOnly));
                if (found == null)
                {
                    return null;
                }
                level = found.children;
            }
            return found;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public override string ToString()
        {
            return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public class Texture : Object
    {
    }

    /// <summary>
    /// A texture made from the bytes of an image file, which it keeps as they are.
    /// </summary>
    public class Texture2D : Texture
    {
        public readonly byte[] bytes;

        public Texture2D(byte[] bytes)
        {
            this.bytes = bytes;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView;
    }

    public struct LayerMask
    {
        /// <summary>
        /// The project's own layers, as its layer settings name them.
        /// </summary>
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "LeftEye", 8 }, { "RightEye", 9 },
        };

        public static int NameToLayer(string layerName)
        {
            int layer;
            return layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }

    /// <summary>
    /// An animator without clips: it is initialised while it and its object are active, and it
    /// keeps the last trigger that was set.
    /// </summary>
    public class Animator : Behaviour
    {
        public string lastTrigger;

        public bool isInitialized { get { return enabled && gameObject.activeSelf; } }

        public void SetTrigger(string name)
        {
            lastTrigger = name;
        }
    }

    /// <summary>
    /// Fetches a URL when it is made: http and https over the network, file:// from the disk.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly byte[] bytes;

        public WWW(string url)
        {
            Uri uri = new Uri(url);
            bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).Result;
        }

        public Texture2D texture { get { return new Texture2D(bytes); } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        static NetworkReachability? reachability;

        /// <summary>
        /// Read from the machine's network interfaces, unless a test has set it.
        /// </summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return reachability ?? (NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            }
            set { reachability = value; }
        }

        /// <summary>
        /// The level that LoadLevel was last asked for; no scene is loaded.
        /// </summary>
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
        }
    }
}
