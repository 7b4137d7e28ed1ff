// Stand-in for the Unity engine: the host's frame loop and device settings (Engine), time, input, saved prefs,
// application, scenes, logging, screen and inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    // The host: runs the frames and holds the device's settings; not part of Unity's API.
    public static class Engine
    {
        public static NetworkReachability internetReachability;
        public static RuntimePlatform platform;
        public static string identifier;
        public static int systemMemorySize;
        public static int screenWidth, screenHeight;
        public static bool pointerOverUI;
        public static List<string> buildScenes = new List<string>();

        internal class Timer
        {
            public object owner;
            public string method;
            public Action action;
            public double due;
            public float repeat;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        static List<Action> later = new List<Action>();
        static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static double now;
        internal static float deltaTime, timeScale = 1f;
        internal static int frameCount;
        internal static bool inStep;
        static Scene? pendingScene;
        internal static Scene activeScene;
        internal static HashSet<string> held = new HashSet<string>();
        internal static Dictionary<string, int> downFrame = new Dictionary<string, int>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] touches = new Touch[0];

        static Engine()
        {
            Reset();
        }

        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            timers.Clear();
            routines.Clear();
            later.Clear();
            doomed.Clear();
            now = 0;
            deltaTime = 0;
            timeScale = 1f;
            frameCount = 0;
            inStep = false;
            pendingScene = null;
            activeScene = new Scene("", 0);
            held.Clear();
            downFrame.Clear();
            axes.Clear();
            touches = new Touch[0];
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            platform = RuntimePlatform.Android;
            identifier = "com.example.game";
            systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            screenWidth = 1280;
            screenHeight = 720;
            pointerOverUI = false;
            buildScenes = new List<string>();
            SceneManager.sceneLoaded = null;
            Application.targetFrameRate = -1;
            // every other stand-in with static state puts it back through its own static Reset()
            foreach (Type t in typeof(Engine).Assembly.GetTypes())
            {
                MethodInfo m = t.GetMethod("Reset", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (t != typeof(Engine) && m != null && !t.ContainsGenericParameters) m.Invoke(null, null);
            }
        }

        public static void Step(float deltaTime = 0.02f)
        {
            Reap();
            inStep = true;
            frameCount++;
            // Scaled but never capped, whereas Unity limits a frame's deltaTime to
            // Time.maximumDeltaTime.
            Engine.deltaTime = deltaTime * timeScale;
            now += Engine.deltaTime;
            Action[] due = later.ToArray();
            later.Clear();
            foreach (Action a in due) Safe(a);
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            // FixedUpdate runs exactly once per Step, whatever the Step's length; Unity runs it
            // once per elapsed fixed step, so zero or several times in a frame.
            Message("FixedUpdate");
            Message("Update");
            foreach (Timer t in timers.ToArray())
            {
                if (!timers.Contains(t) || t.frame >= frameCount || now < t.due - 1e-6) continue;
                if (t.repeat < 0) timers.Remove(t);
                else t.due += Math.Max(t.repeat, 1e-4f);
                Safe(t.action);
            }
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.done || c.frame >= frameCount) continue;
                if (c.waitFor is WaitForSeconds && now < c.resumeAt - 1e-6) continue;
                if (c.waitFor is Coroutine inner && !inner.done) continue;
                Advance(c);
            }
            Message("LateUpdate");
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (!c.destroyed) c.Tick(Engine.deltaTime);
                }
            }
            Reap();
            inStep = false;
            if (pendingScene != null)
            {
                Scene s = pendingScene.Value;
                pendingScene = null;
                LoadNow(s);
            }
        }

        // the destroys that are due (those asked for between frames go before the next frame)
        static void Reap()
        {
            foreach (var d in doomed.ToArray())
            {
                if (now < d.Value - 1e-6) continue;
                doomed.Remove(d);
                if (d.Key) DestroyNow(d.Key);
            }
        }

        // frames until the time has passed (counted unscaled, so a paused game does not hang the host)
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            int frames = (int)Math.Round(seconds / deltaTime);
            for (int i = 0; i < frames; i++) Step(deltaTime);
        }

        // makes a built object a prefab asset: out of the scene (no life cycle, not found), active so that its copies are
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in go.Hierarchy(true).ToArray()) objects.Remove(g);
            go.m_active = true;
            return go;
        }

        public static void SetKey(KeyCode key, bool down)
        {
            SetInput("key:" + key, down);
        }

        public static void SetMouseButton(int button, bool down)
        {
            SetInput("mouse:" + button, down);
        }

        public static void SetButton(string name, bool down)
        {
            SetInput("button:" + name, down);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static void SetTouches(params Touch[] t)
        {
            touches = t;
        }

        static void SetInput(string id, bool down)
        {
            if (down && held.Add(id)) downFrame[id] = inStep ? frameCount : frameCount + 1;
            if (!down) held.Remove(id);
        }

        internal static void Later(Action a)
        {
            later.Add(a);
        }

        internal static void AddTimer(MonoBehaviour mb, string method, float time, float repeat)
        {
            timers.Add(new Timer
            {
                owner = mb, method = method, due = now + time, repeat = repeat, frame = inStep ? frameCount : frameCount - 1,
                action = () => { if (!mb.destroyed) Call(mb, method); }
            });
        }

        static void Safe(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).ToArray();
        }

        static void Message(string method)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Call(mb, method);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            found = new MethodInfo[0];
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
            }
            return methods[(type, name)] = found;
        }

        // calls a method by name as Unity's messages do: with the value where it takes one; a returned IEnumerator runs as a coroutine
        internal static object Call(MonoBehaviour mb, string name, object value = null)
        {
            object result = CallRaw(mb, name, value);
            if (result is IEnumerator routine) StartRoutine(mb, routine, name);
            return result;
        }

        internal static object CallRaw(MonoBehaviour mb, string name, object value)
        {
            MethodInfo[] found = Find(mb.GetType(), name);
            if (found.Length == 0) return null;
            MethodInfo m = found.FirstOrDefault(f => f.GetParameters().Length == (value == null ? 0 : 1)) ?? found[0];
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            Coroutine c = new Coroutine { owner = mb, routine = routine, methodName = name };
            routines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    routines.Remove(c);
                    return;
                }
            }
            catch (Exception e)
            {
                c.done = true;
                routines.Remove(c);
                Debug.LogException(e);
                return;
            }
            c.frame = inStep ? frameCount : frameCount - 1;
            c.waitFor = c.routine.Current;
            if (c.waitFor is WaitForSeconds w) c.resumeAt = now + w.seconds;
            if (c.waitFor is IEnumerator nested) c.waitFor = StartRoutine(c.owner, nested, null);
        }

        internal static void StopRoutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in routines.Where(which).ToArray())
            {
                c.done = true;
                routines.Remove(c);
            }
        }

        static IEnumerable<GameObject> Branch(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.gameObject.m_active)
                {
                    foreach (GameObject x in Branch(child.gameObject)) yield return x;
                }
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && !mb.enableSent && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Call(mb, "OnEnable");
            }
        }

        internal static void ActivityChanged(GameObject go, bool activated)
        {
            foreach (GameObject g in Branch(go).ToArray())
            {
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (activated && g.activeInHierarchy && !mb.destroyed) Wake(mb);
                    if (!activated && mb.enableSent)
                    {
                        mb.enableSent = false;
                        Call(mb, "OnDisable");
                    }
                    if (!activated) StopRoutines(c => c.owner == mb);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            doomed.Add(new KeyValuePair<Object, double>(obj, now + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.Hierarchy(true).ToArray())
                {
                    foreach (Component c in g.components.ToArray()) DestroyNow(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.m_parent?.children.Remove(go.transform);
                return;
            }
            if (obj is MonoBehaviour mb)
            {
                if (mb.enableSent)
                {
                    mb.enableSent = false;
                    Call(mb, "OnDisable");
                }
                if (mb.awoken) Call(mb, "OnDestroy");
                StopRoutines(c => c.owner == mb);
                timers.RemoveAll(t => t.owner == (object)mb);
            }
            if (obj is Component comp && !(obj is Transform && comp.gameObject != null && !comp.gameObject.destroyed))
            {
                comp.gameObject?.components.Remove(comp);
            }
            else if (obj is Transform)
            {
                // A Transform whose game object is still alive is left in place with no message,
                // whereas Unity refuses to destroy a Transform and logs an error.
                return;
            }
            obj.destroyed = true;
        }

        internal static void LoadScene(Scene scene)
        {
            // Inside a Step the load waits for the end of that Step, but between Steps it happens
            // at once; Unity always loads a scene in the next frame.
            if (inStep) pendingScene = scene;
            else LoadNow(scene);
        }

        static void LoadNow(Scene scene)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) DestroyNow(g);
            }
            activeScene = scene;
            // Loading builds no objects: it only destroys the old ones and raises sceneLoaded,
            // whereas Unity creates the scene's objects before raising it.
            SceneManager.sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }

        // Instantiate: a deep copy of the hierarchy, references inside it pointed at the copies
        internal static GameObject CopyHierarchy(GameObject source, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyObjects(source, map, pairs);
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            root.name = source.name + "(Clone)";
            Transform rt = root.transform;
            rt.localPosition = source.transform.position;
            rt.localRotation = source.transform.rotation;
            if (position != null)
            {
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }
            if (root.activeInHierarchy) ActivityChanged(root, true);
            return root;
        }

        static GameObject CopyObjects(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject g = new GameObject(src.name, true) { m_active = src.m_active, tag = src.tag };
            map[src] = g;
            foreach (Component c in src.components.Where(c => !c.destroyed))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = g;
                g.components.Add(copy);
                if (copy is Transform t) g.transform = t;
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cg = CopyObjects(child.gameObject, map, pairs);
                cg.transform.m_parent = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Transform) && (f.Name == "m_parent" || f.Name == "children")) continue;
                    // Every field is copied, private and unserialized ones included, and delegates
                    // and dictionaries stay shared with the original; Unity's Instantiate copies
                    // only serialized fields, so in its copy the others start at their initial
                    // values.
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
            if (map.TryGetValue(v, out object mapped)) return mapped;
            if (v is Object) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (v.GetType().IsSerializable && v.GetType().Assembly != typeof(object).Assembly)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(v.GetType());
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        // as the scene loader leaves them: serialized fields are never null (empty strings, arrays and lists, new plain classes)
        internal static void FillSerialized(object target)
        {
            for (Type t = target.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.GetValue(target) != null || ft.IsValueType) continue;
                    if (ft == typeof(string)) f.SetValue(target, "");
                    else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
                    else if (ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && ft.Assembly != typeof(object).Assembly && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        object value = Activator.CreateInstance(ft);
                        f.SetValue(target, value);
                        FillSerialized(value);
                    }
                }
            }
        }

        internal static Object CopyPlain(Object original)
        {
            // A shallow copy: reference fields such as lists stay shared with the original,
            // whereas Unity's Instantiate gives a non-GameObject asset its own serialized copy.
            Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            copy.name = original.name + "(Clone)";
            return copy;
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        /// <summary>
        /// Fixed at 0.02 with no setter, whereas Unity lets Time.fixedDeltaTime be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float time { get { return (float)Engine.now; } }
        public static int frameCount { get { return Engine.frameCount; } }

        public static float timeScale
        {
            get { return Engine.timeScale; }
            set { Engine.timeScale = value; }
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift,
        LeftControl, RightControl, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Mouse0, Mouse1
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static bool Down(string id)
        {
            return Engine.held.Contains(id) && Engine.downFrame[id] == Engine.frameCount;
        }

        public static bool GetKey(KeyCode key)
        {
            return Engine.held.Contains("key:" + key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Down("key:" + key);
        }

        /// <summary>
        /// An unknown button counts as not held, whereas Unity throws for a virtual button that is
        /// not set up.
        /// </summary>
        public static bool GetButton(string name)
        {
            return Engine.held.Contains("button:" + name);
        }

        public static bool GetButtonDown(string name)
        {
            return Down("button:" + name);
        }

        public static bool GetMouseButton(int button)
        {
            return Engine.held.Contains("mouse:" + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return Down("mouse:" + button);
        }

        public static float GetAxis(string name)
        {
            // Returns the value the host set, at once, and 0 for an unknown name; Unity smooths
            // keyboard axes by gravity and sensitivity and throws for an axis that is not set up.
            return Engine.axes.TryGetValue(name, out float v) ? v : 0f;
        }

        public static int touchCount { get { return Engine.touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return Engine.touches[index];
        }
    }

    // kept in memory for the process
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            return prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }

        /// <summary>
        /// Writes nothing, whereas Unity's Save writes the changed preferences to disk.
        /// </summary>
        public static void Save()
        {
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static int targetFrameRate;
        public static NetworkReachability internetReachability { get { return Engine.internetReachability; } }
        public static RuntimePlatform platform { get { return Engine.platform; } }
        public static string identifier { get { return Engine.identifier; } }
        public static int loadedLevel { get { return Engine.activeScene.buildIndex; } }

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? condition : type + ": " + condition + (type == LogType.Exception ? "\n" + stackTrace : ""));
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        internal static void Reset()
        {
            logMessageReceived = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message?.ToString(), "", LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Application.Log(message?.ToString(), "", LogType.Error); }
        public static void LogException(Exception e) { Application.Log(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception); }
    }

    public static class Screen
    {
        public static int width { get { return Engine.screenWidth; } }
        public static int height { get { return Engine.screenHeight; } }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
        public int buildIndex;

        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    public static class SceneManager
    {
        public static Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return Engine.activeScene;
        }

        public static void LoadScene(string name)
        {
            int index = Engine.buildScenes.IndexOf(name);
            if (index >= 0) LoadScene(index);
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        // only a scene in the build list loads
        public static void LoadScene(int index)
        {
            if (index >= 0 && index < Engine.buildScenes.Count) Engine.LoadScene(new Scene(Engine.buildScenes[index], index));
            else Debug.LogError("Scene " + index + " couldn't be loaded because it is not in the build settings");
        }
    }
}
