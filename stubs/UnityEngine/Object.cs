// Stand-in for the Unity engine (UnityEngine): Object (identity, Instantiate, Destroy, Find) and the attributes and enums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] internal string objName;

        public string name
        {
            get { return this is Component c ? c.go.objName : objName; }
            set { if (this is Component c) c.go.objName = value; else objName = value; }
        }

        public static Object Instantiate(Object original)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            copy.transform.localPosition = src.transform.position;
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, map, 0);
            Engine.Sync(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { layer = src.layer, selfActive = src.selfActive };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localScale = src.transform.localScale;
            g.transform.angles = src.transform.angles;
            if (parent != null)
            {
                g.transform.p = parent;
                parent.kids.Add(g.transform);
            }
            foreach (Component c in src.components.ToArray())
                if (!(c is Transform) && !c.destroyed)
                    map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in src.transform.kids.ToArray())
                CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform))
                    continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (Copies(f))
                        f.SetValue(dst, CloneValue(f.GetValue(src), map, depth + 1));
            }
        }

        // Engine and plug-in stand-ins keep all their state; game scripts copy what Unity serializes.
        static bool Copies(FieldInfo f)
        {
            if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
                return false;
            if (f.DeclaringType.Assembly == typeof(Object).Assembly)
                return true;
            return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serialized(f.FieldType);
        }

        static bool IsList(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && t.Namespace == "UnityEngine"))
                return true;
            if (t.IsArray)
                return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            if (IsList(t))
                return Serialized(t.GetGenericArguments()[0]);
            return t.IsSerializable && !t.IsGenericType && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the clone; Unity's serializer keeps no null for its own
            // serializable classes, arrays or lists and gives the clone a default instance or an
            // empty collection instead.
            if (v == null || depth > 10)
                return v;
            if (v is Object o)
                return map.TryGetValue(o, out Object m) ? m : o;
            Type t = v.GetType();
            if (t.IsArray)
            {
                var a = (Array)v;
                Array b = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    b.SetValue(CloneValue(a.GetValue(i), map, depth + 1), i);
                return b;
            }
            if (IsList(t))
            {
                var b = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v)
                    b.Add(CloneValue(x, map, depth + 1));
                return b;
            }
            if (!t.IsValueType && !t.IsGenericType && t.IsSerializable && !(v is Delegate) && !(t.Namespace ?? "").StartsWith("System"))
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, map, depth);
                return n;
            }
            return v;
        }

        public static void Destroy(Object obj)
        {
            Engine.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).keep = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.Found(type).FirstOrDefault();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.Found(type).ToArray();
        }

        static bool Same(Object x, Object y)
        {
            bool xn = (object)x == null, yn = (object)y == null;
            if (xn && yn)
                return true;
            if (yn)
                return x.destroyed;
            if (xn)
                return y.destroyed;
            return ReferenceEquals(x, y);
        }

        public static bool operator ==(Object x, Object y)
        {
            return Same(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !Same(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !Same(exists, null);
        }

        public override bool Equals(object other)
        {
            return (other == null || other is Object) && Same(this, other as Object);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public enum RuntimePlatform
    {
        Android = 11,
        LinuxPlayer = 13
    }
}
