// Stand-in for Unity's Object (UnityEngine), written for this project; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates UnityEngine.Object: a destroyed object compares equal to null, Destroy is queued,
    /// and Instantiate clones a GameObject tree. Unlike Unity, which can also clone other objects
    /// such as a ScriptableObject, Instantiate here accepts only a GameObject or a component and
    /// throws ArgumentException for anything else.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // The object goes at the end of the frame (after t seconds of game time), as in Unity.
        public static void Destroy(Object obj)
        {
            DestroyObject(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            if ((object)obj != null)
                PlayerLoop.destroyQueue.Add((obj, PlayerLoop.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go != null)
                go.dontDestroyOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go)
                return CloneTree(go, null);
            if (original is Component c)
            {
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                CloneTree(c.gameObject, map);
                return (Object)map[c];
            }
            throw new ArgumentException("Instantiate: only GameObjects and components can be cloned here");
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        /// <summary>
        /// Unity builds a clone from serialized data, so private and non-serialized fields start
        /// from their initializers. This copies every field instead. RemapFields then copies only
        /// arrays and List&lt;&gt; fields, so any other reference field, such as a Dictionary,
        /// stays shared with the original.
        /// </summary>
        internal Object ShallowCopy()
        {
            return (Object)MemberwiseClone();
        }

        // Clones the tree of `original` (new root at the top of the scene, name + "(Clone)"), remaps
        // references that point into the tree, then wakes the clones up.
        static GameObject CloneTree(GameObject original, Dictionary<object, object> map)
        {
            map ??= new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CopyObjects(original, null, map);
            clone.name = original.name + "(Clone)";
            foreach (object copy in map.Values)
                if (copy is Component c && !(c is Transform))
                    RemapFields(c, map);
            PlayerLoop.roots.Add(clone);
            if (clone.activeInHierarchy)
                PlayerLoop.Activate(clone);
            return clone;
        }

        static GameObject CopyObjects(GameObject src, GameObject parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false);
            go.activeSelf = src.activeSelf;
            go.isPlaceholder = src.isPlaceholder;
            go.cloneFrame = PlayerLoop.frameCount;
            Transform t = go.transform, st = src.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if ((object)parent != null)
            {
                t._parent = parent.transform;
                parent.transform.children.Add(t);
            }
            map[src] = go;
            map[st] = t;
            foreach (Component sc in src.components)
            {
                if (sc is Transform)
                    continue;
                var c = (Component)sc.ShallowCopy();
                c.ResetForClone(go);
                go.components.Add(c);
                map[sc] = c;
            }
            foreach (Transform child in st.children)
                CopyObjects(child.gameObject, go, map);
            return go;
        }

        // References into the cloned tree point at the clones; arrays and lists are copied; events are
        // dropped (Unity does not carry them to a clone either).
        static void RemapFields(Component c, Dictionary<object, object> map)
        {
            for (Type type = c.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value == null)
                        continue;
                    if (value is Delegate)
                        f.SetValue(c, null);
                    else if (value is Object && map.TryGetValue(value, out object mapped))
                        f.SetValue(c, mapped);
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object o && map.TryGetValue(o, out object m))
                                copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                            copy.Add(item is Object o && map.TryGetValue(o, out object m) ? m : item);
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }
}
