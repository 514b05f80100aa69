// Stand-in for the Unity engine (UnityEngine): GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true, keep, asset;
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy { get { return selfActive && (transform.p == null || transform.p.gameObject.activeInHierarchy); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        internal bool IsAsset { get { return transform.root.gameObject.asset; } }

        internal Component Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
                Engine.behaviours.Add(mb);
            return c;
        }

        // The object and its descendants, parents first.
        internal List<GameObject> Tree()
        {
            var all = new List<GameObject> { this };
            for (int i = 0; i < all.Count; i++)
                all.AddRange(all[i].transform.kids.Select(k => k.gameObject));
            return all;
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
                return;
            selfActive = value;
            Engine.Sync(this);
        }

        public Component AddComponent(Type componentType)
        {
            Component c = Attach((Component)Activator.CreateInstance(componentType, true));
            Engine.Sync(this, false);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponentInChildren(Type type)
        {
            // Tree lists objects breadth-first, one level at a time, so where several descendants
            // match, the component returned can differ from Unity's, which searches depth-first.
            return Tree().Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T));
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            // The array follows the same breadth-first order, not Unity's depth-first order.
            return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                found |= Engine.Call(mb, methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // A name, or a path "A/B" of names ending at the object; active objects only.
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (GameObject g in Engine.objects)
            {
                if (g.destroyed || !g.activeInHierarchy || g.IsAsset)
                    continue;
                Transform t = g.transform;
                int i = parts.Length - 1;
                for (; i >= 0 && t != null && t.gameObject.name == parts[i]; i--)
                    t = t.p;
                if (i < 0 && (!name.StartsWith("/") || t == null))
                    return g;
            }
            return null;
        }
    }
}
