// Stand-in for the Unity engine (UnityEngine): Component, Behaviour, MonoBehaviour, Transform, Collider, Renderer, Animator.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public Collider collider { get { return go.collider; } }
        public Renderer renderer { get { return go.renderer; } }
        public AudioSource audio { get { return go.audio; } }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return go.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                Engine.Sync(go, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            IEnumerator routine = null;
            if (Engine.Call(this, methodName, value, r => routine = r as IEnumerator) && routine != null)
                return Engine.StartCoroutine(this, routine, methodName);
            Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this, null);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Engine.time + time });
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform p;
        [NonSerialized] internal readonly List<Transform> kids = new List<Transform>();
        [NonSerialized] internal Vector3 angles;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        internal Transform()
        {
        }

        internal Transform root { get { return p == null ? this : p.root; } }
        internal Vector3 lossyScale { get { return p == null ? localScale : Vector3.Scale(p.lossyScale, localScale); } }

        public Vector3 position
        {
            // Only the parents' positions and scales are used, whereas in Unity a rotated parent
            // also turns its children's world positions.
            get { return p == null ? localPosition : p.position + Vector3.Scale(p.lossyScale, localPosition); }
            set { localPosition = p == null ? value : Divide(value - p.position, p.lossyScale); }
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        // Keeps the world position and scale, as Unity does.
        public Transform parent
        {
            get { return p; }
            set
            {
                Vector3 pos = position, scale = lossyScale;
                p?.kids.Remove(this);
                p = value;
                p?.kids.Add(this);
                position = pos;
                localScale = p == null ? scale : Divide(scale, p.lossyScale);
                Engine.Sync(go);
            }
        }

        public int childCount { get { return kids.Count; } }

        public Transform GetChild(int index)
        {
            return kids[index];
        }

        public IEnumerator GetEnumerator()
        {
            return kids.ToList().GetEnumerator();
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        /// <summary>
        /// Angles are summed per axis, which matches Unity only for turns about one axis; Unity
        /// composes rotations, so mixed turns end at other angles.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            angles += new Vector3(xAngle, yAngle, zAngle);
        }

        // Each angle from 0 to 360, as Unity gives them.
        public Vector3 localEulerAngles
        {
            // Read-only here, unlike Unity, where localEulerAngles can also be set.
            get { return new Vector3((angles.x % 360 + 360) % 360, (angles.y % 360 + 360) % 360, (angles.z % 360 + 360) % 360); }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    // Plays its controller's first clip once from each activation, while enabled, sending the clip's events by name.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        float played;
        int seen = -1;

        internal void Advance(int frame, float deltaTime)
        {
            if (seen != frame - 1)
                played = 0;
            seen = frame;
            if (!enabled || runtimeAnimatorController == null || runtimeAnimatorController.animationClips.Length == 0)
                return;
            float from = played;
            played += deltaTime;
            foreach (AnimationEvent e in runtimeAnimatorController.animationClips[0].events)
                if (e.time > from - 1e-6f && e.time <= played - 1e-6f && gameObject.activeInHierarchy)
                    gameObject.SendMessage(e.functionName);
        }
    }
}
