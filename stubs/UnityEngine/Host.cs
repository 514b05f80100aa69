// Stand-in for the Unity engine (UnityEngine): the host API, and the engine's frame loop, life cycle, coroutines and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static void Start(string dataPath = null)
        {
            foreach (GameObject g in Engine.objects.ToArray())
                if (g.transform.p == null)
                    Engine.DestroyNow(g);
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.loads.Clear();
            Engine.destroyQueue.Clear();
            Engine.loaded.Clear();
            Engine.building = 0;
            Engine.time = 0;
            Time.timeScale = 1;
            QuitCalled = false;
            Engine.dataPath = dataPath ?? Environment.GetEnvironmentVariable("UNITY_DATA_PATH")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/therapy-app-data");
            Directory.CreateDirectory(Engine.dataPath);
            string platform = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
            Engine.platform = string.IsNullOrEmpty(platform) ? RuntimePlatform.LinuxPlayer : (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
            Engine.wwwServer = Environment.GetEnvironmentVariable("UNITY_WWW_SERVER");
            PlayerPrefs.Load();
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        public static void RegisterPrefab(string name, Func<GameObject> build)
        {
            Engine.prefabs[name] = build;
        }

        public static GameObject AsPrefab(GameObject go)
        {
            go.asset = true;
            return go;
        }

        public static void RunFrame()
        {
            // Each frame advances time by exactly timeScale/30 seconds, whatever real time has
            // passed, while Unity's deltaTime is the measured frame time; at timeScale 1 one
            // simulated second is always 30 frames.
            Engine.deltaTime = Time.timeScale / 30f;
            Engine.time += Engine.deltaTime;
            Engine.SyncAll();
            // The loop sends only Start and Update; FixedUpdate and LateUpdate, which Unity calls
            // every frame, are not sent here.
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    Engine.Call(mb, "Start");
                }
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
                if (mb.live && mb.started)
                    Engine.Call(mb, "Update");
            Engine.frame++;
            foreach (Animator a in Engine.Found(typeof(Animator)).ToArray())
                a.Advance(Engine.frame, Engine.deltaTime);
            foreach (Coroutine c in Engine.coroutines.ToArray())
                if (!c.done && c.Ready())
                    Engine.Step(c);
            foreach (Engine.Invocation i in Engine.invokes.ToArray())
                if (Engine.time >= i.at - 1e-6)
                {
                    Engine.invokes.Remove(i);
                    if (!i.target.destroyed && !Engine.Call(i.target, i.method))
                        Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                }
            foreach (Engine.Load l in Engine.loads.ToArray())
                if (l.op == null || l.op.allowSceneActivation)
                {
                    Engine.loads.Remove(l);
                    Engine.LoadNow(l.name, l.additive);
                    if (l.op != null)
                        l.op.isDone = true;
                }
            while (Engine.destroyQueue.Count > 0)
            {
                Object o = Engine.destroyQueue[0];
                Engine.destroyQueue.RemoveAt(0);
                Engine.DestroyNow(o);
            }
        }

        public static void Run(float seconds)
        {
            for (double t = 0; t < seconds - 1e-6; t += Time.timeScale > 0 ? Engine.deltaTime : 1 / 30f)
                RunFrame();
        }

        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        // The app quits, as the engine quits it: OnApplicationQuit to the behaviours, then PlayerPrefs written.
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // The application message to every live behaviour in the scenes.
        static void Broadcast(string message, object arg = null)
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
                if (!mb.destroyed && mb.go.activeInHierarchy && !mb.go.IsAsset)
                    Engine.Call(mb, message, arg);
        }

        public static bool QuitCalled { get; internal set; }

        public static List<GameObject> Roots()
        {
            return Engine.objects.Where(g => g.transform.p == null && !g.asset && !g.destroyed).ToList();
        }
    }

    static class Engine
    {
        internal class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal double at;
        }

        internal class Load
        {
            internal string name;
            internal bool additive;
            internal AsyncOperation op;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Load> loads = new List<Load>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        internal static int building, frame;
        internal static double time;
        internal static float deltaTime = 1 / 30f;
        internal static string dataPath, wwwServer, levelName = "";
        internal static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        // Messages are found by name on the class and its bases, private ones too; an argument is passed when the
        // method takes one, dropped when it takes none.
        static MethodInfo Find(Type type, string name, Type argType)
        {
            var key = (type, name, argType);
            if (methods.TryGetValue(key, out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != name || ps.Length > 1)
                        continue;
                    if ((ps.Length == 1) == (argType != null) && (argType == null || ps[0].ParameterType.IsAssignableFrom(argType)))
                    {
                        found = m;
                        break;
                    }
                    if (found == null)
                        found = m;
                }
            return methods[key] = found;
        }

        internal static bool Call(MonoBehaviour mb, string name, object arg = null, Action<object> result = null)
        {
            MethodInfo m = Find(mb.GetType(), name, arg?.GetType());
            if (m == null)
                return false;
            Guard(() =>
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result != null)
                    result(r);
                else if (r is IEnumerator e)
                    StartCoroutine(mb, e, null);
            });
            return true;
        }

        // A script's exception is logged and the app goes on.
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Sync(GameObject go, bool tree = true)
        {
            if (building > 0 || go.destroyed || go.IsAsset)
                return;
            foreach (GameObject g in tree ? go.Tree() : new List<GameObject> { go })
                SyncOne(g);
        }

        internal static void SyncAll()
        {
            if (building > 0)
                return;
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && !g.IsAsset)
                    SyncOne(g);
        }

        // Awake when first active; OnEnable / OnDisable when active-and-enabled changes; deactivation stops coroutines.
        static void SyncOne(GameObject g)
        {
            for (int i = 0; i < g.components.Count; i++)
            {
                if (!(g.components[i] is MonoBehaviour mb) || mb.destroyed || g.destroyed)
                    continue;
                bool active = g.activeInHierarchy;
                if (active && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                    active = g.activeInHierarchy;
                }
                if (!active && coroutines.Count > 0)
                    StopCoroutines(mb, null);
                bool want = active && mb.enabled && !mb.destroyed;
                if (want != mb.live)
                {
                    mb.live = want;
                    Call(mb, want ? "OnEnable" : "OnDisable");
                }
            }
        }

        internal static void EndBuild()
        {
            if (--building == 0)
                SyncAll();
        }

        internal static void LoadNow(string name, bool additive)
        {
            if (!additive)
                foreach (GameObject root in Host.Roots())
                    if (!root.keep)
                        DestroyNow(root);
            levelName = name;
            building++;
            try
            {
                scenes[name]();
            }
            finally
            {
                EndBuild();
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null)
                return;
            var gone = new List<Component>();
            if (o is GameObject go)
            {
                List<GameObject> tree = go.Tree();
                gone = tree.SelectMany(g => g.components).ToList();
                go.transform.p?.kids.Remove(go.transform);
            }
            else if (o is Component c)
            {
                gone.Add(c);
                c.go.components.Remove(c);
            }
            foreach (MonoBehaviour mb in gone.OfType<MonoBehaviour>())
            {
                if (mb.live)
                {
                    mb.live = false;
                    Call(mb, "OnDisable");
                }
                if (mb.awoken)
                    Call(mb, "OnDestroy");
                StopCoroutines(mb, null);
                invokes.RemoveAll(i => i.target == mb);
            }
            foreach (Component c in gone)
                c.destroyed = c.go.destroyed = true;
            o.destroyed = true;
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static IEnumerable<Object> Found(Type type)
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy && !g.IsAsset).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine, method = method };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void Step(Coroutine c)
        {
            try
            {
                if (c.routine.MoveNext())
                {
                    c.wait = c.routine.Current;
                    if (c.wait is WaitForSeconds w)
                        c.until = time + w.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            c.done = true;
            coroutines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour mb, string method)
        {
            coroutines.RemoveAll(c => c.done = ReferenceEquals(c.owner, mb) && (method == null || c.method == method));
        }
    }
}
