// Stand-in for Unity's Transform (UnityEngine), written for this project; not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Transform hierarchy and keeps PlayerLoop's list of scene roots in step
    /// whenever a parent changes.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        // Keeps the world position, rotation and scale, as Unity's parent setter does.
        void SetParent(Transform p, bool worldPositionStays)
        {
            if ((object)p == _parent)
                return;
            GameObject go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if ((object)_parent == null)
                PlayerLoop.roots.Remove(go);
            else
                _parent.children.Remove(this);
            _parent = p;
            if ((object)p == null)
            {
                if (!go.isPrefab)
                    PlayerLoop.roots.Add(go);
            }
            else
                p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = (object)p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            PlayerLoop.ActiveChanged(go, was);
        }

        static float Div(float a, float b) => b == 0f ? a : a / b;

        internal Vector3 position
        {
            get => (object)_parent == null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = (object)_parent == null ? value : _parent.InverseTransformPoint(value);
        }

        internal Quaternion rotation
        {
            get => (object)_parent == null ? localRotation : Quaternion.Multiply(_parent.rotation, localRotation);
            set => localRotation = (object)_parent == null ? value : Quaternion.Multiply(Quaternion.Inverse(_parent.rotation), value);
        }

        internal Vector3 lossyScale
        {
            get => (object)_parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        }

        public Vector3 localEulerAngles => localRotation.eulerAngles;

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = Quaternion.Rotate(localRotation, Vector3.Scale(localScale, p)) + localPosition;
            return (object)_parent == null ? inParent : _parent.TransformPoint(inParent);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = (object)_parent == null ? p : _parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Rotate(Quaternion.Inverse(localRotation), inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t._parent != null)
                    t = t._parent;
                return t;
            }
        }

        public int childCount => children.Count;

        // A placeholder had the children that the scene or prefab gave it: blank ones are made up to that index.
        public Transform GetChild(int index)
        {
            // Unity throws for an index past the last child. Here a placeholder grows blank
            // children up to that index instead, and any other transform throws
            // ArgumentOutOfRangeException from the list.
            while (gameObject.isPlaceholder && index >= children.Count)
                PlayerLoop.AddPlaceholder(this, "child" + children.Count);
            return children[index];
        }

        // A child by name, or a path "a/b" below this transform; inactive children count.
        internal Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                if ((object)next == null)
                    return null;
                t = next;
            }
            return t;
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = Quaternion.Multiply(localRotation, Quaternion.Euler(eulers));
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public IEnumerator GetEnumerator()
        {
            // Enumerates a snapshot of the children, so reparenting inside a foreach neither skips
            // nor repeats a child. Unity's enumerator reads the live child list by index.
            return children.ToArray().GetEnumerator();
        }
    }
}
