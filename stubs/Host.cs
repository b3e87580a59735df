// Stand-in for the Unity host's side (its player loop and a plain 2D physics step; the engine is not
// rebuilt here): it keeps the loaded scene and runs its scripts frame by frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// The loaded scene; a new GameObject joins it.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// The scene that Application.LoadLevel asked for, for the host to load after the frame.
        /// </summary>
        public static string levelToLoad;

        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly HashSet<KeyValuePair<Collider2D, Collider2D>> contacts = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

        /// <summary>
        /// Empties the scene before the next one is built.
        /// </summary>
        public static void NewScene()
        {
            objects.Clear();
            started.Clear();
            contacts.Clear();
            levelToLoad = null;
        }

        /// <summary>
        /// Keeps an original for Instantiate out of the scene: never updated, never found.
        /// </summary>
        public static GameObject Prefab(GameObject original)
        {
            objects.Remove(original);
            return original;
        }

        /// <summary>
        /// One frame of Time.deltaTime: Start for each new script, FixedUpdate, the physics step,
        /// Update, LateUpdate.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            foreach (var script in Scripts().Where(started.Add).ToList())
                Send(script, "Start", null);
            Broadcast("FixedUpdate");
            Step();
            Broadcast("Update");
            Broadcast("LateUpdate");
            Input.EndFrame();
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Broadcast(string message)
        {
            foreach (var script in Scripts().Where(started.Contains))
                Send(script, message, null);
        }

        /// <summary>
        /// Calls the method of that name, private or public, while the script's object is active
        /// in the scene.
        /// </summary>
        internal static void Send(MonoBehaviour script, string message, object value)
        {
            if (!objects.Contains(script.gameObject) || !script.gameObject.activeSelf) return;
            var method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        /// <summary>
        /// Moves each body by its velocity, then tells both objects once when two circles start to
        /// overlap. Bodies are not pushed apart.
        /// </summary>
        static void Step()
        {
            var active = objects.Where(o => o.activeSelf).ToList();
            foreach (var body in active.SelectMany(o => o.components.OfType<Rigidbody2D>()))
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;

            var colliders = active.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    var pair = new KeyValuePair<Collider2D, Collider2D>(a, b);
                    Vector3 distance = a.transform.position - b.transform.position;
                    distance.z = 0;
                    if (distance.magnitude >= a.radius + b.radius)
                        contacts.Remove(pair);
                    else if (contacts.Add(pair) && objects.Contains(a.gameObject) && objects.Contains(b.gameObject))
                    {
                        if (a.isTrigger || b.isTrigger)
                        {
                            a.gameObject.SendMessage("OnTriggerEnter2D", b);
                            b.gameObject.SendMessage("OnTriggerEnter2D", a);
                        }
                        else
                        {
                            a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(b.gameObject));
                            b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(a.gameObject));
                        }
                    }
                }
        }
    }
}
