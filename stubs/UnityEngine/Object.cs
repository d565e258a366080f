// Part of the plain stand-in for the Unity engine, not the engine itself: the base Object with
// Unity's null rule, Destroy (at the end of the frame), Instantiate (a deep copy of the object tree)
// and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// The base of everything the engine owns. A destroyed object compares equal to null and is
    /// false as a bool, as in Unity.
    /// </summary>
    public class Object
    {
        private static int s_NextInstanceID;

        [NonSerialized] internal int m_InstanceID;
        [NonSerialized] internal bool m_Destroyed;
        [NonSerialized] internal string m_Name;

        public Object()
        {
            m_InstanceID = ++s_NextInstanceID;
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name ?? string.Empty;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null)
            {
                return false;
            }
            return CompareBaseObjects(this, o);
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null || lhs.m_Destroyed;
            bool rhsNull = (object)rhs == null || rhs.m_Destroyed;
            if (lhsNull && rhsNull)
            {
                return true;
            }
            if (lhsNull || rhsNull)
            {
                return false;
            }
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !CompareBaseObjects(exists, null);
        }

        // ---- Destroy ----

        /// <summary>Destroys the object at the end of the current frame (or of the next Engine.Step).</summary>
        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            Engine.QueueDestroy(obj);
        }

        /// <summary>There are no scene loads here, so this does nothing.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        // ---- Find ----

        /// <summary>The first component of type T on an active object in the scene, or null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsAssignableFrom(typeof(GameObject)))
                {
                    return go;
                }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        // ---- Instantiate ----

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Clone(original, parent);
        }

        internal Object CloneShallow()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = ++s_NextInstanceID;
            copy.m_Destroyed = false;
            return copy;
        }
    }

    /// <summary>
    /// The copy that Instantiate makes: every object of the tree with all its components, their fields
    /// copied, the references that pointed inside the original tree pointed at the copies.
    /// </summary>
    internal static class Cloner
    {
        private const int MaxDepth = 10;

        /// <summary>The field is marked [NonSerialized]: the engine neither copies nor saves it.</summary>
        internal static bool IsNonSerialized(FieldInfo field)
        {
#pragma warning disable SYSLIB0050
            return (field.Attributes & FieldAttributes.NotSerialized) != 0;
#pragma warning restore SYSLIB0050
        }

        /// <summary>A script saves the field: it is public or [SerializeField], and not [NonSerialized].</summary>
        internal static bool IsSerialized(FieldInfo field)
        {
            return !IsNonSerialized(field) && (field.IsPublic || field.IsDefined(typeof(SerializeField), true));
        }

        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceRoot = original as GameObject;
            if ((object)sourceRoot == null && original is Component comp)
            {
                sourceRoot = comp.gameObject;
            }
            if ((object)sourceRoot == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            // The copy is built as an asset (outside the scene) so that no message is sent before
            // every field is in place.
            GameObject root = CopyStructure(sourceRoot, null, map, pairs, true);
            foreach (var pair in pairs)
            {
                CopyFields(pair.Key, pair.Value, map, 0);
            }
            root.m_Name = sourceRoot.name + "(Clone)";

            Transform src = sourceRoot.transform;
            Transform dst = root.transform;
            if (parent != null)
            {
                dst.SetParentRaw(parent, false);
            }
            else
            {
                dst.m_LocalPosition = src.position;
                dst.m_LocalRotation = src.rotation;
            }
            root.m_IsAsset = false;
            if (root.activeInHierarchy)
            {
                Engine.ActivateTree(root);
            }
            return (Object)map[original];
        }

        private static GameObject CopyStructure(GameObject source, Transform parentCopy, Dictionary<object, object> map,
            List<KeyValuePair<Component, Component>> pairs, bool isRoot)
        {
            var copy = new GameObject(source.name, source.transform.GetType(), isRoot);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            pairs.Add(new KeyValuePair<Component, Component>(source.transform, copy.transform));
            if (parentCopy != null)
            {
                copy.transform.SetParentRaw(parentCopy, false);
            }
            foreach (Component c in source.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component cc = copy.AddComponentRaw(c.GetType());
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in source.transform.m_Children.ToArray())
            {
                CopyStructure(child.gameObject, copy.transform, map, pairs, false);
            }
            return copy;
        }

        /// <summary>
        /// Copies the fields the engine would serialize: not [NonSerialized], not readonly, not
        /// delegates, and of a script only the public or [SerializeField] ones (the engine's own
        /// components copy all their state); fields whose values cannot be copied (dictionaries,
        /// tasks...) keep the value the constructor gave the copy.
        /// </summary>
        private static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                bool script = t.Assembly != typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((script ? !IsSerialized(f) : IsNonSerialized(f)) || f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    object value = f.GetValue(source);
                    if (TryCopyValue(value, map, depth, out object copy))
                    {
                        f.SetValue(target, copy);
                    }
                }
            }
        }

        private static bool TryCopyValue(object value, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = null;
            if (value == null)
            {
                return true;
            }
            if (value is Object uo)
            {
                copy = map.TryGetValue(uo, out object mapped) ? mapped : uo;
                return true;
            }
            if (value is UnityEventBase)
            {
                // The copy gets a fresh event with no listeners.
                copy = Activator.CreateInstance(value.GetType(), true);
                return true;
            }
            Type t = value.GetType();
            if (t.IsValueType || value is string)
            {
                copy = value;
                return true;
            }
            if (value is Delegate || depth >= MaxDepth)
            {
                return false;
            }
            if (map.TryGetValue(value, out object done))
            {
                copy = done;
                return true;
            }
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                map[value] = dst;
                for (int i = 0; i < src.Length; i++)
                {
                    object e = src.GetValue(i);
                    dst.SetValue(TryCopyValue(e, map, depth + 1, out object ec) ? ec : e, i);
                }
                copy = dst;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(t);
                map[value] = dst;
                foreach (object e in src)
                {
                    dst.Add(TryCopyValue(e, map, depth + 1, out object ec) ? ec : e);
                }
                copy = dst;
                return true;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly)
            {
                object dst = RuntimeHelpers.GetUninitializedObject(t);
                map[value] = dst;
                CopyFieldsDeep(value, dst, map, depth + 1);
                copy = dst;
                return true;
            }
            return false;
        }

        private static void CopyFieldsDeep(object source, object target, Dictionary<object, object> map, int depth)
        {
            // A plain [Serializable] class: every field is copied (those that cannot be copied are shared).
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(source);
                    f.SetValue(target, TryCopyValue(value, map, depth, out object copy) ? copy : value);
                }
            }
        }
    }
}
