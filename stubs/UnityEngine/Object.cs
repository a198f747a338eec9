// Stand-in for UnityEngine.Object, ScriptableObject and the inspector attributes: the fake null of a
// destroyed object, Destroy at the end of the frame, Instantiate as a deep copy, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value; }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        /// <summary>Takes effect at the end of the frame; a GameObject takes its children with it.</summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
                Host.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (!ReferenceEquals(go, null))
                go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>The first live component of T (or a subclass) on an active object of the scene.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.HierarchyOrder())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                    if (c is T found && !c.destroyed)
                        return found;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // With no position given, Unity puts the copy at the original's world position and
            // rotation. This stub copies the original's local values instead, so the copy of a
            // nested object lands elsewhere whenever its old parent was not at the origin
            // unrotated.
            return Cloner.Clone(original, null, false, Vector3.zero, Quaternion.identity);
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Cloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Clone(original, null, true, position, rotation);
        }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Cloner.Clone(original, parent, true, position, rotation);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        /// <summary>Works for a class without a parameterless constructor; null arrays, lists and strings become empty.</summary>
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Cloner.New(type);
            Cloner.FillEmpty(so);
            so.name = string.Empty;
            return so;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, unlike Unity, whose attribute keeps it in a header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    /// <summary>What Instantiate does: a field-by-field copy, as Unity's serializer makes it.</summary>
    static class Cloner
    {
        internal static object New(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>The fields Unity serializes: public, not delegates, declared below the engine's base classes.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
            {
                // Unity also copies private fields marked SerializeField, but this stub takes
                // public fields only. Such a private field therefore keeps its constructor or
                // default value in a copy.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly)
                        continue;
                    yield return f;
                }
            }
        }

        /// <summary>Gives each public array, List and string field that is null an empty value.</summary>
        internal static void FillEmpty(object target)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null)
                    continue;
                if (f.FieldType == typeof(string))
                    f.SetValue(target, string.Empty);
                else if (f.FieldType.IsArray)
                    f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(target, Activator.CreateInstance(f.FieldType));
            }
        }

        internal static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            if (!original)
                throw new ArgumentException("Instantiate was given nothing to copy.");
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)New(so.GetType());
                CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return (T)(Object)copy;
            }
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            if (!ReferenceEquals(parent, null))
                root.transform.SetParent(parent, false);
            if (placed)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, pair.Value, map);
            Host.Register(root);
            if (original is GameObject)
                return (T)(Object)root;
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes, false);
            copy.activeSelf = source.activeSelf;
            copy.layer = source.layer;
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            if (from is RectTransform rect)
                ((RectTransform)to).sizeDelta = rect.sizeDelta;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component cc = (Component)New(c.GetType());
                copy.Attach(cc);
                map[c] = cc;
            }
            foreach (Transform child in from.children.ToArray())
            {
                if (child.gameObject.destroyed)
                    continue;
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.SetParent(to, false);
            }
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    copy.Add(Remap(item, map));
                return copy;
            }
            // Unity copies a nested serializable class by value, so the clone owns its own. Here
            // such an object is returned as it is, and the clone shares it with the original.
            return value;
        }
    }
}
