// Stand-in for the Unity engine, not Unity: only the objects, behaviours, frame loop, input and
// scene loading that this game's scripts and the example host call, so that the scripts run here.
// Members marked "stand-in only" are the host's side, which Unity keeps to itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // As in Unity, the object is dropped at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) Engine.destroyed.Add(gameObject);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls the method of that name on each behaviour of this object; the host delivers
        // trigger contacts this way.
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

        // Runs the routine at once up to its first yield.
        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Routine { owner = this, body = routine };
            Engine.routines.Add(running);
            running.Resume();
        }

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    internal class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal int frame;
        internal double wake;

        // yield return null waits for the next frame, a WaitForSeconds until its time has passed.
        internal void Resume()
        {
            frame = Engine.frame;
            if (!body.MoveNext()) Engine.routines.Remove(this);
            else wake = Engine.now + (body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    // Stand-in only: the engine's state, static as Unity's is, and the host's frame loop.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<GameObject> destroyed = new();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new();
        internal static readonly List<Routine> routines = new();
        internal static int frame;
        internal static double now;
        // Times are floats: one that falls a hair after a frame's time is due in that frame.
        const double Tolerance = 1e-4;

        public static void Reset()
        {
            frame = 0;
            now = 0;
            Input.keys.Clear();
            Input.axes.Clear();
            Application.hasQuit = false;
            SceneManagement.SceneManager.activeScene = null;
            Clear();
        }

        internal static void Clear()
        {
            objects.Clear();
            destroyed.Clear();
            invokes.Clear();
            routines.Clear();
        }

        // Runs the frames of that time, none once the game has quit.
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !Application.hasQuit; i--) Frame();
        }

        public static void Frame()
        {
            now = ++frame * (double)Time.deltaTime;
            Behaviours().ForEach(b => Call(b, "FixedUpdate"));
            foreach (var body in objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                Vector3 position = body.transform.position;
                body.transform.position = new Vector3(position.x + body.velocity.x * Time.deltaTime, position.y + body.velocity.y * Time.deltaTime, position.z);
            }
            Behaviours().ForEach(b => Call(b, "Update"));
            foreach (var due in invokes.Where(i => i.due <= now + Tolerance).ToList())
            {
                invokes.Remove(due);
                Call(due.owner, due.method);
            }
            foreach (var routine in routines.Where(r => r.frame < frame && r.wake <= now + Tolerance).ToList())
            {
                if (routines.Contains(routine)) routine.Resume();
            }
            foreach (var gameObject in destroyed)
            {
                objects.Remove(gameObject);
                invokes.RemoveAll(i => i.owner.gameObject == gameObject);
                routines.RemoveAll(r => r.owner.gameObject == gameObject);
            }
            destroyed.Clear();
            Input.keys.Clear();
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // Finds the method by name, private or public, and passes the value if it takes one.
        internal static object Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public enum KeyCode { E }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new();
        internal static readonly Dictionary<string, float> axes = new();

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

        // Stand-in only: the host's keyboard. A key pressed now is down during the next frame.
        public static void Press(KeyCode key) => keys.Add(key);

        // Stand-in only: the axis keeps the value until the host sets it again.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        // Stand-in only: set by Quit; the host reads it and stops.
        public static bool hasQuit { get; internal set; }

        public static void Quit() => hasQuit = true;
    }

    public static class Screen
    {
        public static bool fullScreen = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new();

        // Stand-in only: the name of the scene loaded last.
        public static string activeScene { get; internal set; }

        // Stand-in only: the host registers the builder of each scene.
        public static void AddScene(string sceneName, Action build) => builders[sceneName] = build;

        public static void LoadScene(string sceneName)
        {
            if (!builders.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError($"No scene named '{sceneName}' to load");
                return;
            }
            Engine.Clear();
            activeScene = sceneName;
            build();
        }
    }
}
