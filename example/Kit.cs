// Builder helpers for the scene files: objects, components, fields by name, tk2d parts, blank art.
using System.Reflection;
using UnityEngine;

namespace Example
{
    public static class Kit
    {
        // A named object under parent (a root when parent is null), inactive when active is false.
        public static GameObject Go(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
                go.transform.parent = parent.transform;
            if (!active)
                go.SetActive(false);
            return go;
        }

        // Adds T to go and sets its fields from name, value pairs.
        public static T Add<T>(GameObject go, params object[] fields) where T : Component
        {
            return Set(go.AddComponent<T>(), fields);
        }

        // Sets fields (public or private, also inherited) by name from name, value pairs.
        public static T Set<T>(T obj, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
                Field(obj.GetType(), (string)fields[i]).SetValue(obj, fields[i + 1]);
            return obj;
        }

        public static object Get(object obj, string field)
        {
            return Field(obj.GetType(), field).GetValue(obj);
        }

        static FieldInfo Field(System.Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null)
                    return f;
            }
            throw new System.MissingFieldException(type.Name, name);
        }

        // A child object holding a text mesh showing text.
        public static tk2dTextMesh Text(GameObject parent, string name, string text = "", bool active = true)
        {
            var mesh = Go(name, parent, active).AddComponent<tk2dTextMesh>();
            mesh.text = text;
            return mesh;
        }

        // A child button that sends method to target on a click.
        public static tk2dUIItem Button(GameObject parent, string name, object target, string method, bool active = true)
        {
            return Click(Go(name, parent, active), target, method);
        }

        // Makes go a button that sends method to target on a click.
        public static tk2dUIItem Click(GameObject go, object target, string method)
        {
            return Add<tk2dUIItem>(go, "sendMessageTarget", GO(target), "SendMessageOnClickMethodName", method);
        }

        // A child text input that sends method (with the input) to target on each change.
        public static tk2dUITextInput Input(GameObject parent, string name, object target = null, string method = "")
        {
            return Add<tk2dUITextInput>(Go(name, parent), "sendMessageTarget", GO(target), "SendMessageOnTextChangeMethodName", method);
        }

        // A child scrollbar that sends method (with the scrollbar) to target on a scroll.
        public static tk2dUIScrollbar Scrollbar(GameObject parent, string name, object target = null, string method = "")
        {
            return Add<tk2dUIScrollbar>(Go(name, parent), "sendMessageTarget", GO(target), "SendMessageOnScrollMethodName", method);
        }

        // A child drop-down listing items, showing the choice in its own text mesh.
        public static tk2dUIDropDownMenuCustom DropDown(GameObject parent, string name, params string[] items)
        {
            var go = Go(name, parent);
            return Add<tk2dUIDropDownMenuCustom>(go, "selectedTextMesh", Add<tk2dTextMesh>(go),
                "startingItemList", new System.Collections.Generic.List<string>(items));
        }

        // A child sprite without an image, with its renderer.
        public static tk2dSprite Sprite(GameObject parent, string name, bool active = true)
        {
            var go = Go(name, parent, active);
            go.AddComponent<Renderer>();
            return go.AddComponent<tk2dSprite>();
        }

        // A silent clip of that length.
        public static AudioClip Clip(string name, float seconds)
        {
            return AudioClip.Create(name, (int)System.Math.Round(seconds * 1000), 1, 1000, false, false);
        }

        static GameObject GO(object o)
        {
            return o is Component c ? c.gameObject : (GameObject)o;
        }
    }
}
