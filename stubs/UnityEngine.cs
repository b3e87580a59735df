// Stand-in for Unity 4's UnityEngine (the host engine, which is not rebuilt here): only the members
// that the game's scripts call, doing the work they rely on. Host.cs runs the loaded scene.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Puts a copy of the object and of each of its components (field values copied, each copy
        /// pointing at the new object) into the loaded scene.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            copy.components.Clear();
            foreach (var component in source.components)
                copy.components.Add(component.CopyTo(copy));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Host.objects.Remove((GameObject)obj);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.GetComponent<Renderer>(); } }
        public Rigidbody2D rigidbody2D { get { return gameObject.GetComponent<Rigidbody2D>(); } }
        public Camera camera { get { return gameObject.GetComponent<Camera>(); } }

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// The new object joins the loaded scene.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeSelf { get; private set; }
        public Transform transform { get { return GetComponent<Transform>(); } }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Adds the components that [RequireComponent] names first, as Unity does.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        Component AddComponent(System.Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null)
                    AddComponent(required.type);
            var component = (Component)System.Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        Component GetComponent(System.Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>
        /// Calls the method of that name, private or public, on each script of the object.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>())
                Host.Send(script, methodName, value);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        /// <summary>
        /// Only active objects of the loaded scene are found.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    /// <summary>
    /// Mass 1, no gravity: the host's physics step moves the object by velocity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force)
        {
            velocity = velocity + force * Time.deltaTime;
        }
    }

    /// <summary>
    /// A circle around the object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        internal Collision2D(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; private set; }
    }

    public class Camera : Component
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5f;

        /// <summary>
        /// The camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                var found = GameObject.FindGameObjectWithTag("MainCamera");
                return found == null ? null : found.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// For an orthographic camera looking along +z.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float width = rect.width * Screen.width, height = rect.height * Screen.height;
            Vector3 offset = position - transform.position;
            return new Vector3(rect.x * Screen.width + width * (0.5f + offset.x * height / (2 * orthographicSize * width)),
                               rect.y * Screen.height + height * (0.5f + offset.y / (2 * orthographicSize)), offset.z);
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Material
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 offset;
            offsets.TryGetValue(propertyName, out offset);
            return offset;
        }
    }

    /// <summary>
    /// The host sets the mouse; a button is down or up only in the frame after it changed.
    /// </summary>
    public class Input
    {
        static bool held, down, up;

        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        public static void SetMouseButton(bool pressed)
        {
            down = pressed && !held;
            up = held && !pressed;
            held = pressed;
        }

        internal static void EndFrame()
        {
            down = up = false;
        }
    }

    public class Screen
    {
        public static int width = 360;
        public static int height = 600;
    }

    public class Time
    {
        public static int frameCount { get; internal set; }
        public static float time { get { return frameCount * deltaTime; } }
        public static float deltaTime { get { return 0.02f; } }
    }

    /// <summary>
    /// Saved to a file at once, so a value survives a restart.
    /// </summary>
    public class PlayerPrefs
    {
        public static string path = Path.Combine(System.Environment.GetFolderPath(
                System.Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.txt");

        static Dictionary<string, int> Read()
        {
            return File.Exists(path)
                    ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            var values = Read();
            values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class Application
    {
        /// <summary>
        /// The host loads the scene after the frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Host.levelToLoad = name;
        }
    }

    public class Random
    {
        static System.Random random = new System.Random();

        public static int seed { set { random = new System.Random(value); } }

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public sealed class RequireComponent : System.Attribute
    {
        public readonly System.Type type;

        public RequireComponent(System.Type type)
        {
            this.type = type;
        }
    }

    public sealed class ExecuteInEditMode : System.Attribute
    {
    }

    public sealed class AddComponentMenu : System.Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
