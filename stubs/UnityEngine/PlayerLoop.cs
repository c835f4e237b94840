// Stand-in for Unity's player loop and its static services (Time, Input, Application, Resources,
// PlayerPrefs, Screen, Debug), written for this project. The host drives it with PlayerLoop.Step().
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float due, rate; }

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
        internal static string levelToLoad;
        static DateTime lastFrame;
        static float fixedTime;

        /// <summary>Set by the host before each frame: the touches and the keys held down.</summary>
        public static List<Touch> Touches = new List<Touch>();
        public static HashSet<KeyCode> Keys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysNow = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        public static bool QuitRequested;

        public static IEnumerable<GameObject> Objects { get { return scene.Where(g => !g.destroyed).ToList(); } }

        /// <summary>The components of a type on the active objects, in the order the objects were made.</summary>
        internal static List<T> Active<T>() { return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList(); }

        public static void RegisterLevel(string name, Action builder) { levels[name] = builder; }

        /// <summary>Takes an object's hierarchy out of the scene, to be instantiated later.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            scene.Remove(go);
            for (int i = 0; i < go.transform.childCount; i++) MakePrefab(go.transform.GetChild(i).gameObject);
            return go;
        }

        /// <summary>Clears everything, for a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in scene.ToList()) Remove(go);
            invokes.Clear();
            resources.Clear();
            Touches.Clear();
            Keys.Clear();
            Physics.overlaps.Clear();
            Time.timeScale = 1;
            QuitRequested = false;
            levelToLoad = null;
            lastFrame = default(DateTime);
        }

        /// <summary>One frame: Start, FixedUpdate at 0.02 s steps, Update, invokes, LateUpdate, rendering,
        /// then destroyed objects go, a requested level loads and the Starts due run, before any input.</summary>
        public static void Step()
        {
            DateTime now = DateTime.Now;
            float real = lastFrame == default(DateTime) ? 0.02f : Math.Min((float)(now - lastFrame).TotalSeconds, 0.25f);
            lastFrame = now;
            keysBefore = keysNow;
            keysNow = new HashSet<KeyCode>(Keys);
            Time.frameCount++;
            Time.deltaTime = real * Time.timeScale;
            Time.time += Time.deltaTime;
            Each(null);
            fixedTime += Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            for (; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = real * Time.timeScale;
            Each("Update");
            RunInvokes();
            Each("LateUpdate");
            foreach (Camera cam in Active<Camera>().Where(c => c.enabled))
                foreach (MonoBehaviour b in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
                    Call(b, "OnRenderImage", new RenderTexture(), new RenderTexture());
            foreach (Object o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            if (levelToLoad != null) LoadLevel();
            Each(null);
        }

        static void LoadLevel()
        {
            string name = levelToLoad;
            levelToLoad = null;
            foreach (GameObject go in scene.ToList().Where(g => g.transform.parent == null && !g.keep)) Remove(go);
            Application.loadedLevelName = name;
            levels[name]();
        }

        static void Remove(Object o)
        {
            var go = o as GameObject;
            if (go != null)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--) Remove(go.transform.GetChild(i).gameObject);
                if (go.transform.parent != null) go.transform.parent = null;
                foreach (Component c in go.components) c.destroyed = true;
                scene.Remove(go);
            }
            else if (o is Component) ((Component)o).gameObject.components.Remove((Component)o);
            o.destroyed = true;
        }

        /// <summary>Calls the method on every enabled behaviour of every active object, in the order the
        /// objects were made, after that behaviour's Start; with no method, just the pending Starts.</summary>
        static void Each(string method)
        {
            foreach (GameObject go in scene.ToList())
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed || !b.enabled || !go.activeInHierarchy) continue;
                    if (!b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                    if (method != null) Call(b, method);
                }
        }

        internal static void Awake(Component c) { Call(c, "Awake"); }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate > 0) i.due += i.rate;
                else invokes.Remove(i);
                if (i.target.destroyed) invokes.Remove(i);
                else if (i.target.enabled && i.target.gameObject.activeInHierarchy) Call(i.target, i.method);
            }
        }

        /// <summary>Calls a method of a component by name, public or private, with the arguments given or
        /// none; false when it has no such method. An exception is logged, as Unity does.</summary>
        internal static bool Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name, args.Length) ?? Find(c.GetType(), name, 0);
            if (m == null) return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static bool CallAll(GameObject go, string name, params object[] args)
        {
            bool received = false;
            foreach (Component c in go.components.ToList()) received |= Call(c, name, args);
            return received;
        }

        static MethodInfo Find(Type type, string name, int count)
        {
            var key = Tuple.Create(type, name, count);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
            return methods[key] = found;
        }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, Escape = 27, Alpha1 = 49, K = 107, N = 110, V = 118 }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return PlayerLoop.Touches.Count; } }
        public static Touch[] touches { get { return PlayerLoop.Touches.ToArray(); } }
        public static bool GetKeyDown(KeyCode key) { return PlayerLoop.keysNow.Contains(key) && !PlayerLoop.keysBefore.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !PlayerLoop.keysNow.Contains(key) && PlayerLoop.keysBefore.Contains(key); }
        /// <summary>
        /// Always false here, unlike Unity, which reports whether that mouse button is held.
        /// </summary>
        public static bool GetMouseButton(int button) { return false; }
        /// <summary>
        /// Always 0 here, unlike Unity, which returns the axis value set in the input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return 0; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Application
    {
        public static string persistentDataPath = "save";
        public static string loadedLevelName;
        public static void LoadLevel(string name) { PlayerLoop.levelToLoad = name; }
        public static void Quit() { PlayerLoop.QuitRequested = true; }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            GameObject prefab;
            return PlayerLoop.resources.TryGetValue(path, out prefab) ? prefab : null;
        }

        /// <summary>Host side: makes the object a prefab that Load returns under the path.</summary>
        public static void Register(string path, GameObject prefab) { PlayerLoop.resources[path] = PlayerLoop.MakePrefab(prefab); }
    }

    /// <summary>Kept in the file "prefs" in persistentDataPath, one "key value" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs"); } }

        static Dictionary<string, int> Values()
        {
            if (values == null || loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = File.Exists(FilePath)
                    ? File.ReadAllLines(FilePath).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key)
        {
            int value;
            return Values().TryGetValue(key, out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            // The whole file is written on every SetInt, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(p => p.Key + " " + p.Value));
        }
    }

    /// <summary>Writes to standard error, so that the host's own output stays readable.</summary>
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }
}
