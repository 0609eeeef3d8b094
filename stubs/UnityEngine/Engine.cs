// A plain stand-in for the Unity engine, not the engine: one scene, the frame loop, box physics,
// and the objects and scripts that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: starts a new empty scene and runs it one frame at a time.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static float time;
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static void NewScene()
        {
            objects.Clear();
            doomed.Clear();
            contacts.Clear();
            time = 0;
            Input.Clear(true);
        }

        static List<T> Live<T>() where T : Component =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        public static void Frame()
        {
            time += Time.deltaTime;
            var scripts = Live<MonoBehaviour>();
            foreach (var s in scripts.Where(s => !s.awake)) s.Wake();
            foreach (var s in scripts.Where(s => !s.started))
            {
                s.started = true;
                s.Call("Start");
            }
            foreach (var s in scripts) s.Call("Update");
            foreach (var s in scripts) s.RunTimers();
            foreach (var s in scripts) s.Call("LateUpdate");
            foreach (var a in Live<Animator>()) a.Step();
            // Physics runs after the scripts and animators here; Unity steps physics before
            // Update.
            Physics();
            foreach (var o in doomed) objects.Remove(o);
            doomed.Clear();
            Input.Clear();
        }

        static void Physics()
        {
            foreach (var rb in Live<Rigidbody2D>())
            {
                rb.velocity += Vector2.down * (9.81f * rb.gravityScale * Time.deltaTime);
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            }
            var cols = Live<BoxCollider2D>();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    BoxCollider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = a.GetComponent<Rigidbody2D>(), rb = b.GetComponent<Rigidbody2D>();
                    if (a.gameObject == b.gameObject || ra == null && rb == null) continue;
                    Vector2 d = a.transform.position - b.transform.position;
                    float dx = (a.Size.x + b.Size.x) / 2 - System.Math.Abs(d.x);
                    float dy = (a.Size.y + b.Size.y) / 2 - System.Math.Abs(d.y);
                    if (dx <= 0 || dy <= 0) continue;
                    now.Add((a, b));
                    if (a.isTrigger || b.isTrigger) continue;
                    // The body with more gravity is the one that gives way.
                    if (ra == null || rb != null && rb.gravityScale > ra.gravityScale)
                    {
                        (ra, d) = (rb, b.transform.position - a.transform.position);
                    }
                    if (dx < dy)
                    {
                        ra.transform.position += new Vector3(d.x < 0 ? -dx : dx, 0, 0);
                        ra.velocity.x = 0;
                    }
                    else
                    {
                        ra.transform.position += new Vector3(0, d.y < 0 ? -dy : dy, 0);
                        // Landing on top stops it, the x velocity too as friction.
                        ra.velocity = new Vector2(d.y < 0 ? ra.velocity.x : 0, 0);
                    }
                }
            foreach (var p in now) Contact(p, contacts.Contains(p) ? "Stay" : "Enter");
            foreach (var p in contacts.Where(p => !now.Contains(p)).ToList()) Contact(p, "Exit");
            contacts = now;
        }

        static void Contact((BoxCollider2D a, BoxCollider2D b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            // Triggers get Enter and Exit only; Unity also calls OnTriggerStay2D at each physics
            // step.
            if (trigger && phase == "Stay") return;
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            // This Collision2D carries only the other object, where Unity's also holds contact
            // points and relative velocity.
            p.a.gameObject.SendMessage(method, trigger ? p.b : new Collision2D { gameObject = p.b.gameObject });
            p.b.gameObject.SendMessage(method, trigger ? p.a : new Collision2D { gameObject = p.a.gameObject });
        }
    }

    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // A fresh GameObject starts active, so the clone of an inactive template is active;
            // Unity keeps the original's active state.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform))) c.CopyTo(copy);
            foreach (var s in copy.components.OfType<MonoBehaviour>()) s.Wake();
            return copy;
        }

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        /// <summary>Calls the method, public or private, on each of this object's scripts that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is silently ignored; Unity's default options log an
            // error when nothing receives the message.
            foreach (var s in components.OfType<MonoBehaviour>().ToList()) s.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component CopyTo(GameObject target)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = target;
            target.components.Add(c);
            return c;
        }
    }

    public class Transform : Component
    {
        Transform up;
        Vector3 offset; // the position, or with a parent the offset from it
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // World position is parent position plus offset, ignoring the parent's scale and
            // rotation, which Unity applies.
            get => up == null ? offset : up.position + offset;
            set => offset = up == null ? value : value - up.position;
        }

        /// <summary>A child keeps its place when it gets a parent, then moves with it.</summary>
        public Transform parent
        {
            get => up;
            set
            {
                var p = position;
                up = value;
                position = p;
            }
        }

        public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
    }

    public class MonoBehaviour : Component
    {
        class Timer
        {
            public string method;
            public IEnumerator routine;
            public float at, rate;
        }

        internal bool awake, started;
        List<Timer> timers = new List<Timer>();

        internal override Component CopyTo(GameObject target)
        {
            var c = (MonoBehaviour)base.CopyTo(target);
            c.timers = new List<Timer>();
            return c;
        }

        internal void Wake()
        {
            awake = true;
            Call("Awake");
        }

        internal void Call(string methodName, object value = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            timers.Add(new Timer { method = methodName, at = Engine.time + time, rate = repeatRate });

        /// <summary>Runs the routine up to its first yield, then on in later frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // A routine that yields null from Update resumes in this same frame's timer pass,
            // where Unity waits for the next frame.
            if (routine.MoveNext())
                timers.Add(new Timer { routine = routine, at = Engine.time + (routine.Current is WaitForSeconds w ? w.seconds : 0) });
        }

        internal void RunTimers()
        {
            foreach (var t in timers.Where(t => t.at <= Engine.time + 0.0001f).ToList())
            {
                if (t.method != null) Call(t.method);
                if (t.rate > 0) t.at += t.rate;
                else timers.Remove(t);
                if (t.routine != null) StartCoroutine(t.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : System.Attribute
    {
    }
}
