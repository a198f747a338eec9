// Stand-in for Unity's GameObject, Component, Behaviour, MonoBehaviour, Transform and RectTransform:
// components, activity, the parent chain with composed transforms, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keepOnLoad;
        Transform ownTransform;

        public bool activeSelf { get; internal set; }
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components) : this(name, components, true) { }

        internal GameObject(string name, Type[] types, bool register)
        {
            this.name = name;
            activeSelf = true;
            bool rect = Array.IndexOf(types, typeof(RectTransform)) >= 0;
            Attach(rect ? new RectTransform() : new Transform());
            if (register)
                Host.Register(this);
            foreach (Type t in types)
                if (t != typeof(RectTransform) && t != typeof(Transform))
                    AddComponent(t);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelf)
                        return false;
                return true;
            }
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            if (c is Transform t)
                ownTransform = t;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Cloner.FillEmpty(c);
            Attach(c);
            if (!isAsset && activeInHierarchy && c is MonoBehaviour mb)
                Host.Awaken(mb);
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy)
                return null;
            T own = GetComponent<T>();
            if (own != null)
                return own;
            foreach (Transform child in ownTransform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Unlike Unity, no OnEnable or OnDisable is sent: activating awakens the newly active
        /// scripts and queues Start for those not yet started, and deactivating only stops the
        /// coroutines of the objects that were active before.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            List<GameObject> before = Host.ActiveSubtree(this);
            activeSelf = value;
            if (isAsset)
                return;
            if (value)
            {
                foreach (GameObject go in Host.ActiveSubtree(this))
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb)
                            Host.Awaken(mb);
            }
            else
            {
                foreach (GameObject go in before)
                    Host.StopCoroutinesOf(go);
            }
        }

        /// <summary>Calls the named method on every script of this object, as a button's reference does.</summary>
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed)
                    received |= Host.Invoke(mb, methodName);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        internal override string GetName() { return owner == null ? base.GetName() : owner.name; }
        internal override void SetName(string value) { if (owner == null) base.SetName(value); else owner.name = value; }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal long waitFrame;
        internal int waitPhase;
        internal double resumeTime;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError(name + " is not active: its coroutine does not run.");
                return null;
            }
            return Host.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
                routine.done = true;
        }

        public void StopAllCoroutines() { Host.StopCoroutinesOf(this); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                if (newParent.gameObject.isAsset && !gameObject.isAsset)
                    Host.MakePrefab(gameObject);
            }
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
                localScale = new Vector3(Divide(scale.x, ps.x), Divide(scale.y, ps.y), Divide(scale.z, ps.z));
            }
        }

        static float Divide(float a, float b) { return b == 0f ? 0f : a / b; }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set
            {
                if (parentTransform == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                Vector3 s = parentTransform.lossyScale;
                localPosition = new Vector3(Divide(local.x, s.x), Divide(local.y, s.y), Divide(local.z, s.z));
            }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
