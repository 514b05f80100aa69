// Stand-in for the Unity engine (UnityEngine): Application, Time, Debug, Resources, yield instructions, Physics, assets.
using System;
using System.Linq;

namespace UnityEngine
{
    public sealed class Application
    {
        public static string persistentDataPath { get { return Engine.dataPath; } }
        public static RuntimePlatform platform { get { return Engine.platform; } }

        static AsyncOperation Queue(string name, bool additive, AsyncOperation op)
        {
            if (!Engine.scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            Engine.loads.Add(new Engine.Load { name = name, additive = additive, op = op });
            return op;
        }

        public static void LoadLevel(string name)
        {
            Queue(name, false, null);
        }

        public static void LoadLevelAdditive(string name)
        {
            Queue(name, true, null);
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Queue(levelName, false, new AsyncOperation());
        }

        public static void Quit()
        {
            Host.QuitCalled = true;
            PlayerPrefs.Save();
        }
    }

    public sealed class Time
    {
        public static float deltaTime { get { return Engine.deltaTime; } }
        /// <summary>
        /// timeScale is a plain field that deltaTime never reads here, unlike Unity, where
        /// deltaTime is scaled by timeScale.
        /// </summary>
        public static float timeScale = 1;
    }

    public sealed class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("[warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.Out.WriteLine("[error] " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine("[error] " + exception);
        }
    }

    public sealed class Resources
    {
        // A registered prefab, built once (as an asset) on first load.
        public static Object Load(string path)
        {
            if (Engine.loaded.TryGetValue(path, out GameObject go) && go != null)
                return go;
            if (!Engine.prefabs.TryGetValue(path, out Func<GameObject> build))
                return null;
            Engine.building++;
            try
            {
                go = Host.AsPrefab(build());
            }
            finally
            {
                Engine.EndBuild();
            }
            return Engine.loaded[path] = go;
        }

        /// <summary>
        /// Reports done at once and frees nothing, unlike Unity, which unloads unreferenced assets
        /// over time.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal string method;
        internal bool done;
        internal object wait;
        internal double until;

        // null or any other value waits one frame.
        internal bool Ready()
        {
            if (wait is WaitForSeconds)
                return Engine.time >= until - 1e-6;
            if (wait is WWW www)
                return www.isDone;
            if (wait is AsyncOperation op)
                return op.isDone;
            if (wait is Coroutine c)
                return c.done;
            return true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { value = intVal };
        }
    }

    public sealed class Physics
    {
        // Colliders are boxes of the object's world scale around its position; as in Unity, one the line starts in is not hit.
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            return Engine.Found(typeof(Collider)).Cast<Collider>().Any(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && Hits(start, end, c.transform));
        }

        /// <summary>
        /// Boxes are axis-aligned, since the transform's rotation is not used, unlike Unity
        /// colliders, which turn with their object.
        /// </summary>
        static bool Hits(Vector3 a, Vector3 b, Transform box)
        {
            Vector3 center = box.position, half = box.lossyScale * 0.5f;
            float t0 = 0, t1 = 1;
            for (int i = 0; i < 3; i++)
            {
                float lo = center[i] - Mathf.Abs(half[i]), hi = center[i] + Mathf.Abs(half[i]), d = b[i] - a[i];
                if (d == 0)
                {
                    if (a[i] < lo || a[i] > hi)
                        return false;
                    continue;
                }
                float u = (lo - a[i]) / d, v = (hi - a[i]) / d;
                t0 = Math.Max(t0, Math.Min(u, v));
                t1 = Math.Min(t1, Math.Max(u, v));
            }
            return t0 <= t1 && t0 > 0;
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; private set; }
    }
}
