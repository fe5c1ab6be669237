// Stand-in for the Unity engine: Transform and RectTransform (hierarchy, sibling order, simple maths: world = parent world + local, no rotation/scale of children).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPos, localEuler, scale = new Vector3(1f, 1f, 1f);

        public Transform parent { get => parentT; set => SetParent(value, true); }
        public Transform root { get { var t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            var world = position; var worldEuler = eulerAngles;
            Engine.ChangeActivation(gameObject, () =>
            {
                parentT?.children.Remove(this);
                parentT = p;
                p?.children.Add(this);
                if (p != null && p.gameObject.isPrefab) foreach (var g in Engine.Subtree(gameObject)) { g.isPrefab = true; Engine.objects.Remove(g); }
            });
            if (worldPositionStays) { position = world; eulerAngles = worldEuler; }
        }

        /// <summary>Child path "a/b/c", inactive children included.</summary>
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Insert(Math.Clamp(index, 0, parentT.children.Count), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 position
        {
            get => parentT == null ? localPos : parentT.position + localPos;
            set => localPos = parentT == null ? value : value - parentT.position;
        }
        public Vector3 localScale { get => scale; set => scale = value; }
        public Vector3 localEulerAngles { get => localEuler; set => localEuler = value; }
        public Vector3 eulerAngles
        {
            // World angles are the parent's plus the local ones, axis by axis, while Unity
            // composes the rotations, so the two agree only when every rotation turns about the
            // same single axis.
            get => parentT == null ? localEuler : parentT.eulerAngles + localEuler;
            set => localEuler = parentT == null ? value : value - parentT.eulerAngles;
        }
        public Quaternion localRotation { get => Quaternion.Euler(localEuler.x, localEuler.y, localEuler.z); set => localEuler = ToEuler(value); }
        public Quaternion rotation { get { var e = eulerAngles; return Quaternion.Euler(e.x, e.y, e.z); } set => eulerAngles = ToEuler(value); }
        /// <summary>
        /// Adds the angles to the local Euler angles; Unity's Rotate composes a local rotation
        /// instead, which gives the same result only for a turn about one axis.
        /// </summary>
        public void Rotate(Vector3 eulers) => localEuler = localEuler + eulers;

        // Unity's Z-X-Y Euler order, degrees in [0, 360).
        static Vector3 ToEuler(Quaternion q)
        {
            double x = q.x, y = q.y, z = q.z, w = q.w;
            double sx = Math.Clamp(2 * (w * x - y * z), -1, 1);
            double ex = Math.Asin(sx), ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y)), ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
            static float Deg(double r) { var d = (float)(r * 180 / Math.PI) % 360f; return d < 0 ? d + 360f : d; }
            return new Vector3(Deg(ex), Deg(ey), Deg(ez));
        }
    }

    /// <summary>Every GameObject's transform is one, so GetComponent&lt;RectTransform&gt;() always finds it.</summary>
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
