// Stand-in for Unity's GameObject (UnityEngine), written for this project; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        internal bool isPrefab;
        // The frame an Instantiate made this object in (-1: not a clone); its components Start in the next frame.
        internal int cloneFrame = -1;
        bool _activeSelf = true;

        // Not Unity's: a blank stand-in for scene or prefab content that is not in this code. GetComponent<T>()
        // on a placeholder adds T when it is missing (the real object would have had it).
        public bool isPlaceholder { get; set; }

        public Transform transform { get; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (inScene)
                PlayerLoop.roots.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeSelf
        {
            get => _activeSelf;
            internal set => _activeSelf = value;
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !_activeSelf)
                    return false;
                Transform p = transform.parent;
                return (object)p == null ? !isPrefab : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
                return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            PlayerLoop.ActiveChanged(this, was);
        }

        // Searches the active objects of the scene; "a/b" walks a path from an object named a.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            bool fromRoot = path[0].Length == 0;
            int first = fromRoot ? 1 : 0;
            string rest = string.Join("/", path, first + 1, path.Length - first - 1);
            foreach (GameObject root in PlayerLoop.roots.ToArray())
            {
                foreach (Transform t in PlayerLoop.Tree(root.transform, !fromRoot))
                {
                    if (t.name != path[first] || !t.gameObject.activeInHierarchy)
                        continue;
                    Transform found = rest.Length == 0 ? t : t.Find(rest);
                    if ((object)found != null && found.gameObject.activeInHierarchy)
                        return found.gameObject;
                }
            }
            return null;
        }

        internal Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
                PlayerLoop.FillPlaceholders(mb);
            if (activeInHierarchy)
                PlayerLoop.Wake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            if (isPlaceholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return PlayerLoop.StartNow(AddComponent(type));
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }
    }
}
