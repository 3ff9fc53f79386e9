// Stand-in for the Unity engine: objects, components and Instantiate/Destroy, with no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;

        public virtual string name { get; set; }

        static bool IsNull(Object o)
        {
            return o is null || o.destroyed;
        }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = CloneTree(source, null, map);
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            }
            GameObject.FireActivation(clone.Subtree());
            return (T)map[original];
        }

        public static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed)
                return;
            // Destruction takes effect at once here, so the object compares equal to null and
            // OnDisable and OnDestroy run during this call. Unity delays destruction until the end
            // of the current frame.
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component c)
            {
                // The call is silently ignored here, whereas Unity logs an error when asked to
                // destroy a Transform.
                if (c is Transform)
                    return;
                c.Teardown();
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.sceneData = SceneManagement.SceneManager.dontDestroyScene;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Active objects only, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy)
                    continue;
                if (go is T t)
                    found.Add(t);
                found.AddRange(go.components.OfType<T>());
            }
            return found.ToArray();
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var clone = new GameObject(parent == null ? source.name + "(Clone)" : source.name, source.transform.GetType());
            clone.activeSelf = source.activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            if (parent != null)
                clone.transform.SetParent(parent, false);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children.ToArray())
                CloneTree(child.gameObject, clone.transform, map);
            return clone;
        }

        /// <summary>
        /// Copies every field that Unity would serialize; references into the copied hierarchy point
        /// at the copies, and button listeners bound to copied components are bound to their copies.
        /// </summary>
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object) && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only NonSerialized and readonly fields are skipped, so private fields
                    // without SerializeField are copied too. Unity's Instantiate does not copy
                    // those fields.
                    if (f.IsNotSerialized || f.IsInitOnly)
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object)
                return map.TryGetValue(value, out object mapped) ? mapped : value;
            if (value is UnityEventBase e)
                return e.CloneWith(x => x != null && map.TryGetValue(x, out object m) ? m : x);
            if (value is IList list && !(value is Array) && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            if (value is Array array && typeof(Object).IsAssignableFrom(value.GetType().GetElementType()))
            {
                var copy = Array.CreateInstance(value.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            // Other reference values, such as a List<int> or an instance of a plain serializable
            // class, are shared between the original and the clone here. Unity gives the clone its
            // own copy.
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
