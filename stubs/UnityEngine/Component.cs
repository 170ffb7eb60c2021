// Stand-in for Unity's Component, Behaviour, colliders and AudioSource (UnityEngine), written for this project; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Those on this object and below it, on active objects only (as in Unity).
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            foreach (Transform t in PlayerLoop.Tree(transform, true))
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components)
                        if (c is T found && !c.destroyed)
                            list.Add(found);
            return list.ToArray();
        }

        // The first on this object or up its parents (a placeholder gets none added).
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components)
                    if (c is T found && !c.destroyed)
                        return found;
            return default(T);
        }

        internal virtual void ResetForClone(GameObject go)
        {
            gameObject = go;
            destroyed = false;
            awoken = false;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (value == _enabled)
                    return;
                _enabled = value;
                PlayerLoop.EnabledChanged(this);
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// No sound is played, and isPlaying stays true until Stop; in Unity it turns false by
        /// itself once a clip that does not loop has finished.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
