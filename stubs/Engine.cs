// A plain stand-in for the engine, not the engine: objects, components, scripts and what a host
// does around them (frames, scenes, trigger contacts). Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

        /// <summary>
        /// A component passed here throws InvalidCastException, whereas Unity's DontDestroyOnLoad
        /// accepts one and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).persistent = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool persistent;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Only the flag changes: unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();

        // Calls the method of that name on each script of the object that has it.
        public void SendMessage(string methodName, params object[] args)
        {
            // A method that no script has, or one with another parameter count, is skipped
            // silently here; Unity's SendMessage by default logs an error when nothing receives
            // it.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                script.Call(methodName, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);

        // There is no parent, so local and world rotation are one.
        public Quaternion localRotation => rotation;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        // Turns in local space.
        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public class MonoBehaviour : Component
    {
        class Timer { public string method; public float due, rate; }
        class Routine { public string name; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float until; public int frame; }

        internal bool awoken, started;
        readonly List<Timer> timers = new List<Timer>();
        readonly List<Routine> routines = new List<Routine>();

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            timers.Add(new Timer { method = methodName, due = Engine.time + time, rate = repeatRate });

        public void StartCoroutine(string methodName) => Begin(methodName, (IEnumerator)Call(methodName));
        public void StartCoroutine(IEnumerator routine) => Begin(null, routine);
        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

        void Begin(string name, IEnumerator routine)
        {
            Routine started = new Routine { name = name, frame = Engine.frames };
            started.stack.Push(routine);
            routines.Add(started);
            if (!Step(started)) routines.Remove(started);
        }

        // Runs the routine to its next yield; false once it has ended.
        bool Step(Routine routine)
        {
            while (routine.stack.Count > 0)
            {
                IEnumerator top = routine.stack.Peek();
                if (!top.MoveNext()) { routine.stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { routine.stack.Push(inner); continue; }
                if (top.Current is WaitForSeconds wait) routine.until = Engine.time + wait.seconds;
                return true;
            }
            return false;
        }

        // Fires the timers that are due and resumes the coroutines that wait no longer.
        internal void Tick()
        {
            foreach (Timer timer in timers.Where(t => t.due <= Engine.time).ToList())
            {
                if (timer.rate > 0) timer.due += timer.rate; else timers.Remove(timer);
                Call(timer.method);
            }
            foreach (Routine routine in routines.ToList())
                if (routines.Contains(routine) && routine.frame < Engine.frames && routine.until <= Engine.time && !Step(routine))
                    routines.Remove(routine);
        }

        // The engine calls a script's methods by name, whatever their access.
        internal object Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return method == null || method.GetParameters().Length != args.Length ? null : method.Invoke(this, args);
        }

        internal void Wake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }
    }

    /// <summary>
    /// The host: the example or a test runs frames, loads scenes and reports contacts through it.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static string next;
        internal static float time;
        internal static int frames;

        public static string scene { get; private set; }

        // Scenes are registered in build order: the first has build index 0.
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static List<GameObject> Live() => objects.Where(g => g.activeSelf).ToList();

        // Runs one frame of the given seconds.
        public static void Frame(float seconds)
        {
            frames++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Input.NextFrame();
            // Awake runs here at scene build or just before the first Start, whereas Unity calls
            // it inside AddComponent on an active object. A Start that returns IEnumerator is not
            // run as a coroutine, as Unity would run it.
            Each(script => { if (!script.started) { script.started = true; script.Wake(); script.Call("Start"); } });
            Each(script => script.Call("Update"));
            Each(script => script.Tick());
            if (next != null)
            {
                objects.RemoveAll(g => !g.persistent);
                scene = next;
                next = null;
                int first = objects.Count;
                scenes.Find(s => s.name == scene).build();
                foreach (GameObject built in objects.Skip(first).Where(g => g.activeSelf).ToList())
                    built.components.OfType<MonoBehaviour>().ToList().ForEach(script => script.Wake());
            }
            destroyed.ForEach(g => objects.Remove(g));
            destroyed.Clear();
        }

        static void Each(Action<MonoBehaviour> action)
        {
            foreach (MonoBehaviour script in Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                if (script.gameObject.activeSelf && objects.Contains(script.gameObject)) action(script);
        }

        // Two colliders meet: each side gets OnTriggerEnter with the other, if both are enabled.
        public static void Contact(Collider a, Collider b)
        {
            // Here a contact needs only two enabled colliders; Unity also needs a trigger, a
            // Rigidbody on one side and overlapping shapes.
            if (!a.enabled || !b.enabled) return;
            a.gameObject.SendMessage("OnTriggerEnter", b);
            b.gameObject.SendMessage("OnTriggerEnter", a);
        }
    }
}
