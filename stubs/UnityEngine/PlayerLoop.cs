// Stand-in for the Unity player's frame loop and scene loading, written for this project; not Unity's code.
// The host or a test pumps frames with Tick/Run; time is game time only, so a run repeats.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // Scene name -> builder; Application.LoadLevel runs it after clearing the old scene.
        public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        // Every level name that was asked for, in order (also the ones not in Scenes).
        public static List<string> LoadedLevels = new List<string>();
        // Every URL given to Application.OpenURL, in order.
        public static List<string> OpenedUrls = new List<string>();
        // Exceptions thrown by script callbacks and coroutines; as in Unity they are logged and the frame goes on.
        public static List<Exception> Exceptions = new List<Exception>();

        internal const int Seed = 12345;
        internal static double now;
        internal static float deltaTime;
        internal static int frameCount;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();

        // One frame: pending async loads, Start, FixedUpdate, Update, coroutines, LateUpdate,
        // end-of-frame coroutines, then the objects whose Destroy time has come.
        public static void Tick(float deltaTime)
        {
            // What the host's input destroyed between frames is gone before this frame, as in Unity.
            DestroyDue();
            frameCount++;
            PlayerLoop.deltaTime = deltaTime;
            now += deltaTime;

            foreach (AsyncOperation op in pendingLoads.ToArray())
                if (op.frame < frameCount && op.allowSceneActivation)
                {
                    pendingLoads.Remove(op);
                    LoadLevel(op.levelName);
                    op.isDone = true;
                    // an async load is still loading while its scene's objects Start (TTCN and Friends read it there)
                    Application.isLoadingLevel = true;
                }

            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    if (Call(b, "Start", null) is IEnumerator routine)
                        StartCoroutine(b, routine, null);
                }
            Application.isLoadingLevel = false;
            Message("FixedUpdate");
            Message("Update");

            foreach (Coroutine c in coroutines.ToArray())
                if (Ready(c))
                    Step(c);
            Message("LateUpdate");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.waitFor is WaitForEndOfFrame && !c.owner.destroyed)
                    Step(c);
            coroutines.RemoveAll(c => c.done);

            DestroyDue();
        }

        static void DestroyDue()
        {
            foreach (var item in destroyQueue.ToArray())
                if (item.due <= now)
                {
                    destroyQueue.Remove(item);
                    DestroyNow(item.obj);
                }
        }

        // Ticks for that much game time.
        public static void Run(float seconds, float step = 0.1f)
        {
            double end = now + seconds;
            while (end - now > 1e-6)
                Tick((float)Math.Min(step, end - now));
        }

        // Destroys every object (kept ones too), forgets scenes, levels, URLs and errors, and sets time to 0.
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
                DestroyNow(root);
            foreach (GameObject prefab in prefabs.Values)
                DestroyNow(prefab);
            roots.Clear();
            prefabs.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            pendingLoads.Clear();
            Scenes.Clear();
            LoadedLevels.Clear();
            OpenedUrls.Clear();
            Exceptions.Clear();
            now = 0;
            deltaTime = 0f;
            frameCount = 0;
            Application.loadedLevelName = "";
            Random.rng = new System.Random(Seed);
        }

        // Destroys what is not kept by DontDestroyOnLoad, then builds the scene from the table.
        internal static void LoadLevel(string name)
        {
            Application.isLoadingLevel = true;
            try
            {
                foreach (GameObject root in roots.ToArray())
                    if (!root.dontDestroyOnLoad)
                        DestroyNow(root);
                Application.loadedLevelName = name;
                LoadedLevels.Add(name);
                if (Scenes.TryGetValue(name, out Action build))
                    build();
                else
                    Debug.Log("Scene not in this code: " + name);
            }
            finally
            {
                Application.isLoadingLevel = false;
            }
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
                foreach (Transform t in Tree(root.transform, true))
                    foreach (Component c in t.gameObject.components)
                        if (c is MonoBehaviour b)
                            list.Add(b);
            return list;
        }

        static void Message(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && Runs(b))
                    Call(b, method, null);
        }

        // The transform and (when descend) all below it, depth first.
        internal static List<Transform> Tree(Transform t, bool descend)
        {
            var list = new List<Transform>();
            AddTree(t, descend, list);
            return list;
        }

        static void AddTree(Transform t, bool descend, List<Transform> list)
        {
            list.Add(t);
            if (descend)
                foreach (Transform child in t.children)
                    AddTree(child, true, list);
        }

        // A placeholder's component that a script asks for had been in the scene since it loaded: once the scene
        // is built it has had its Start too, so it starts now rather than on the next frame. One on an object that
        // Instantiate made in this frame starts with the clone, before its first Update, as the prefab's would.
        internal static Component StartNow(Component c)
        {
            if (c is MonoBehaviour b && !Application.isLoadingLevel && filling.Count == 0 && !b.started && Runs(b)
                && b.gameObject.cloneFrame != frameCount)
            {
                b.started = true;
                if (Call(b, "Start", null) is IEnumerator routine)
                    StartCoroutine(b, routine, null);
            }
            return c;
        }

        // Awake (once) and OnEnable, for a component on an active object.
        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour awake)
                    Call(awake, "Awake", null);
            }
            if (c is MonoBehaviour b && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                Call(b, "OnEnable", null);
        }

        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                Wake(c);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b)
                {
                    if (b.awoken && b.enabled)
                        Call(b, "OnDisable", null);
                    StopCoroutines(b);
                }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    Deactivate(child.gameObject);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool active = go.activeInHierarchy;
            if (active && !was)
                Activate(go);
            else if (was && !active)
                Deactivate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
                Call(mb, mb.enabled ? "OnEnable" : "OnDisable", null);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    Deactivate(go);
                List<Transform> tree = Tree(go.transform, true);
                foreach (Transform t in tree)
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (c is MonoBehaviour b && b.awoken)
                            Call(b, "OnDestroy", null);
                foreach (Transform t in tree)
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components)
                        Forget(c);
                }
                Transform parent = go.transform._parent;
                if ((object)parent == null)
                    roots.Remove(go);
                else
                    parent.children.Remove(go.transform);
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not allowed.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy)
                        Call(b, "OnDisable", null);
                    Call(b, "OnDestroy", null);
                }
                Forget(c);
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
                StopCoroutines(b);
        }

        internal static void StopCoroutines(MonoBehaviour b, string methodName = null)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)b && (methodName == null || c.methodName == methodName))
                    c.done = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs the coroutine to its next yield; a yielded IEnumerator runs nested, at once.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    c.done = true;
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitFor = top.Current;
                c.waitFrame = frameCount;
                if (c.waitFor is WaitForSeconds w)
                    c.waitUntil = now + w.seconds;
                return;
            }
            // Those that yielded this coroutine go on at once, as in Unity.
            foreach (Coroutine waiter in coroutines.ToArray())
                if (waiter.waitFor == c && !waiter.done)
                    Step(waiter);
        }

        static bool Ready(Coroutine c)
        {
            if (c.done || c.owner.destroyed || c.waitFor is WaitForEndOfFrame || frameCount <= c.waitFrame)
                return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _:
                    return now >= c.waitUntil;
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                case WWW www:
                    www.Wait();
                    return true;
                default:
                    return true;
            }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Calls a script's method by name whatever its access, as Unity sends messages; a missing method
        // is no error. An exception is logged and recorded, and the caller goes on.
        internal static object Call(MonoBehaviour b, string name, object[] args)
        {
            int count = args == null ? 0 : args.Length;
            var key = (b.GetType(), name, count);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = b.GetType(); method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length == count)
                        {
                            method = m;
                            break;
                        }
                methods[key] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e);
        }

        static readonly List<Type> filling = new List<Type>();

        // The scene's wiring that is not in this code: each public GameObject or component field that is still
        // null gets a blank placeholder child named after the field (with that component); a public List, or an
        // array of plain values (int[]...), that is null gets an empty one, as Unity's serializer gives it. Arrays
        // of objects (seats) are left alone.
        internal static void FillPlaceholders(MonoBehaviour mb)
        {
            filling.Add(mb.GetType());
            try
            {
                foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    Type type = f.FieldType;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(mb) is Object set && !set.destroyed)
                        continue;
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(mb) == null)
                        f.SetValue(mb, Activator.CreateInstance(type));
                    if (type.IsArray && !typeof(Object).IsAssignableFrom(type.GetElementType()) && f.GetValue(mb) == null)
                        f.SetValue(mb, Array.CreateInstance(type.GetElementType(), 0));
                    if (type != typeof(GameObject) && (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || filling.Contains(type)))
                        continue;
                    GameObject child = AddPlaceholder(mb.transform, f.Name);
                    f.SetValue(mb, type == typeof(GameObject) ? child : child.GetComponent(type));
                }
            }
            finally
            {
                filling.RemoveAt(filling.Count - 1);
            }
        }

        internal static GameObject AddPlaceholder(Transform parent, string name)
        {
            var child = new GameObject(name, false) { isPlaceholder = true };
            child.transform._parent = parent;
            parent.children.Add(child.transform);
            return child;
        }
    }
}
