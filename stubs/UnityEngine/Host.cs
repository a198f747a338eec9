// Stand-in for the Unity engine's player loop, offered to the host program (example/ and the tests) as
// a small API of its own: register scenes and prefabs, set the joystick and buttons, run frames. The
// scripts never call it. One frame: Start of new scripts, 2D triggers then moves, Update, coroutines,
// end of frame, then destruction and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame lasts exactly this long here, where Unity's frame time varies with the
        /// device.
        /// </summary>
        public const float FrameSeconds = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<long, KeyValuePair<Collider2D, Collider2D>> touchingPairs = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int? pendingScene;
        static long frame;
        static int phase;
        internal static double now;

        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> heldButtons = new HashSet<string>();
        internal static readonly HashSet<string> downButtons = new HashSet<string>();

        /// <summary>The exceptions the scripts threw; the loop logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static string SceneName { get; private set; } = string.Empty;

        public static void RegisterScene(int index, string name, Action build)
        {
            scenes[index] = new KeyValuePair<string, Action>(name, build);
        }

        /// <summary>Resources.Load(path) answers this object first; a GameObject becomes a prefab.</summary>
        public static void RegisterPrefab(string path, Object asset)
        {
            if (asset is GameObject go)
                MakePrefab(go);
            prefabs[path] = asset;
        }

        /// <summary>Takes the object and its children out of the scene: an asset, never updated, kept across loads.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (GameObject o in Subtree(go))
            {
                o.isAsset = true;
                objects.Remove(o);
            }
            return go;
        }

        /// <summary>Loads the scene at once (the scripts' own LoadScene waits for the end of the frame).</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject root in Roots().ToList())
                if (!root.keepOnLoad)
                    DestroyNow(root);
            KeyValuePair<string, Action> scene = scenes[index];
            SceneName = scene.Key;
            scene.Value();
        }

        internal static void RequestScene(int index) { pendingScene = index; }

        public static void SetAxis(string axis, float value) { axes[axis] = value; }

        /// <summary>Holds a button; it is "down" for the next frame only.</summary>
        public static void HoldButton(string button)
        {
            heldButtons.Add(button);
            downButtons.Add(button);
        }

        public static void ReleaseButton(string button) { heldButtons.Remove(button); }

        /// <summary>The scene's objects, active or not, roots in creation order, each followed by its children.</summary>
        public static IEnumerable<GameObject> HierarchyOrder()
        {
            var result = new List<GameObject>();
            foreach (GameObject root in Roots())
                result.AddRange(Subtree(root));
            return result;
        }

        /// <summary>The k-th (from 1) scene object of that name, active or not; null when there is none.</summary>
        public static GameObject Find(string name, int k = 1)
        {
            return HierarchyOrder().Where(o => o.name == name).Skip(k - 1).FirstOrDefault();
        }

        /// <summary>Runs frames for that much time at normal speed.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameSeconds - 0.001);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameSeconds * Time.timeScale;
            now += Time.deltaTime;
            RunStarts();
            // Triggers are checked and bodies moved once per frame with the frame's time, while
            // Unity runs physics on its own fixed step, which can fall zero or several times in
            // one frame.
            Physics(Time.deltaTime);
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Live(mb))
                    Invoke(mb, "Update");
            phase++;
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Ready(co, false))
                    Step(co);
            phase++;
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Ready(co, true))
                    Step(co);
            coroutines.RemoveAll(co => co.done);
            downButtons.Clear();
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                    DestroyNow(o);
            }
            if (pendingScene.HasValue)
            {
                int index = pendingScene.Value;
                pendingScene = null;
                LoadScene(index);
            }
        }

        /// <summary>Forgets everything: objects, scenes, prefabs, cached resources, time, input, ads and leaderboards.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots().ToList())
                DestroyNow(root);
            objects.Clear();
            pendingStarts.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            scenes.Clear();
            prefabs.Clear();
            touchingPairs.Clear();
            Resources.cache.Clear();
            axes.Clear();
            heldButtons.Clear();
            downButtons.Clear();
            Exceptions.Clear();
            pendingScene = null;
            SceneName = string.Empty;
            now = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Advertisements.Advertisement.isInitialized = false;
            PlayGamesScript.boards.Clear();
        }

        // ---- objects ----

        internal static void Register(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
                if (!go.isAsset && !objects.Contains(go))
                    objects.Add(go);
            if (root.isAsset)
                return;
            foreach (GameObject go in ActiveSubtree(root))
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb)
                        Awaken(mb);
        }

        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Invoke(mb, "Awake");
            }
            if (!mb.started && !pendingStarts.Contains(mb))
                pendingStarts.Add(mb);
        }

        static IEnumerable<GameObject> Roots()
        {
            return objects.Where(o => o.transform.parent == null).ToList();
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (Transform child in go.transform.children)
                list.AddRange(Subtree(child.gameObject));
            return list;
        }

        internal static List<GameObject> ActiveSubtree(GameObject go)
        {
            var list = new List<GameObject>();
            if (!go.activeInHierarchy)
                return list;
            list.Add(go);
            foreach (Transform child in go.transform.children)
                list.AddRange(ActiveSubtree(child.gameObject));
            return list;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in HierarchyOrder())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb)
                        list.Add(mb);
            return list;
        }

        static bool Live(Behaviour b)
        {
            return !b.destroyed && !b.gameObject.isAsset && b.gameObject.activeInHierarchy;
        }

        static void RunStarts()
        {
            while (pendingStarts.Count > 0)
            {
                MonoBehaviour[] batch = pendingStarts.ToArray();
                pendingStarts.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    if (mb.started || mb.destroyed || mb.gameObject.isAsset)
                        continue;
                    if (!mb.gameObject.activeInHierarchy)
                        continue;
                    mb.started = true;
                    Invoke(mb, "Start");
                }
            }
        }

        internal static void QueueDestroy(Object o)
        {
            if (!pendingDestroy.Contains(o))
                pendingDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            // No OnDestroy is sent to the scripts, unlike Unity; they are only flagged destroyed
            // and their coroutines stopped.
            if (o is GameObject go)
            {
                foreach (GameObject part in Subtree(go))
                {
                    part.destroyed = true;
                    foreach (Component c in part.components)
                        c.destroyed = true;
                    StopCoroutinesOf(part);
                    objects.Remove(part);
                }
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
            }
            else
            {
                o.destroyed = true;
                if (o is MonoBehaviour mb)
                    StopCoroutinesOf(mb);
            }
        }

        // ---- messages ----

        internal static bool Invoke(MonoBehaviour mb, string method, params object[] args)
        {
            string key = mb.GetType().FullName + "." + method + "/" + args.Length;
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = mb.GetType(); t != null && info == null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = info;
            }
            if (info == null)
                return false;
            try
            {
                object result = info.Invoke(mb, args);
                if (result is IEnumerator routine)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Exceptions.Add(e.InnerException);
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutinesOf(GameObject go)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner.gameObject, go))
                    co.done = true;
        }

        internal static void StopCoroutinesOf(MonoBehaviour mb)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, mb))
                    co.done = true;
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
            {
                co.done = true;
                return false;
            }
            object wait = co.waitingFor;
            if (wait is WaitForEndOfFrame)
                return endOfFrame && co.waitPhase != phase;
            if (endOfFrame)
                return false;
            if (co.waitFrame >= frame)
                return false;
            if (wait is WaitForSeconds)
                return now >= co.resumeTime - 1e-9;
            if (wait is Coroutine other)
                return other.done;
            return true;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Exceptions.Add(e);
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (co.done)
                    return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                        co.done = true;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = current;
                co.waitFrame = frame;
                co.waitPhase = phase;
                if (current is WaitForSeconds seconds)
                    co.resumeTime = now + seconds.seconds;
                return;
            }
        }

        // ---- 2D physics ----

        /// <summary>The overlaps are tested where the bodies stand as the frame starts, then the bodies move.</summary>
        static void Physics(float dt)
        {
            var colliders = new List<Collider2D>();
            var bodies = new List<Rigidbody2D>();
            foreach (GameObject go in HierarchyOrder())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody2D body && !c.destroyed)
                        bodies.Add(body);
                    if (c is Collider2D col && !c.destroyed)
                        colliders.Add(col);
                }
            }
            var current = new Dictionary<long, KeyValuePair<Collider2D, Collider2D>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // No Rigidbody2D is needed for a trigger pair here, while Unity sends trigger
                    // messages only when at least one of the two colliders has a body.
                    if (!a.isTrigger && !b.isTrigger)
                        continue;
                    if (ReferenceEquals(a.transform.root, b.transform.root))
                        continue;
                    // Layers are not checked here, while Unity skips pairs whose layers its
                    // collision matrix keeps apart.
                    if (a.Overlaps(b))
                        current[PairKey(a, b)] = new KeyValuePair<Collider2D, Collider2D>(a, b);
                }
            foreach (var pair in current)
                if (!touchingPairs.ContainsKey(pair.Key))
                {
                    touchingPairs[pair.Key] = pair.Value;
                    Message(pair.Value.Key, "OnTriggerEnter2D", pair.Value.Value);
                    Message(pair.Value.Value, "OnTriggerEnter2D", pair.Value.Key);
                }
            foreach (var pair in touchingPairs.ToList())
                if (!current.ContainsKey(pair.Key))
                {
                    touchingPairs.Remove(pair.Key);
                    Message(pair.Value.Key, "OnTriggerExit2D", pair.Value.Value);
                    Message(pair.Value.Value, "OnTriggerExit2D", pair.Value.Key);
                }
            // Bodies move by velocity alone: there is no gravity, drag or collision response,
            // unlike a dynamic Unity body, whose gravity scale is 1 by default.
            foreach (Rigidbody2D body in bodies)
                body.transform.position += (Vector3)(body.velocity * dt);
        }

        static long PairKey(Collider2D a, Collider2D b)
        {
            return ((long)a.id << 32) | (uint)b.id;
        }

        static void Message(Collider2D to, string method, Collider2D other)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy)
                return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    Invoke(mb, method, other);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
