// Stand-in for the Unity engine (UnityEngine): Transform (position, rotation, scale, parent and children) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Vector3 m_LocalPosition;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;
        [NonSerialized] Transform m_Parent;
        [NonSerialized] readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => m_Parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (IsNull(parent)) parent = null;
            if (parent == m_Parent) return;
            if (parent != null && (parent == this || parent.IsChildOf(this) || parent.gameObject.template != gameObject.template))
            {
                Debug.LogError($"Cannot set the parent of '{name}' to '{parent.name}'.");
                return;
            }
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            m_Parent?.children.Remove(this);
            m_Parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                localScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
            }
            Scene.ActiveMayHaveChanged(gameObject, wasActive);
        }

        // Adds a child without any other effect (while a copy is being built).
        internal void AttachChild(Transform child)
        {
            child.m_Parent = this;
            children.Add(child);
        }

        // Removes a destroyed child without any other effect.
        internal void DetachDestroyed()
        {
            m_Parent?.children.Remove(this);
            m_Parent = null;
        }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = Quaternion.Normalize(value); }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
        public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
        public Vector3 forward => rotation * Vector3.forward;

        public Transform root => m_Parent == null ? this : m_Parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public bool IsChildOf(Transform parent)
        {
            for (Transform t = this; t != null; t = t.m_Parent)
                if (t == parent) return true;
            return false;
        }

        // A direct child by name, or a path of names separated by '/'; inactive children are found too.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                current = part == "." ? current : part == ".." ? current.m_Parent : current.children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public Transform FindChild(string name) => Find(name);

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (m_Parent != null) point = m_Parent.InverseTransformPoint(point);
            return Divide(Quaternion.Inverse(m_LocalRotation) * (point - m_LocalPosition), m_LocalScale);
        }

        public void Rotate(Vector3 eulerAngles) => localRotation = m_LocalRotation * Quaternion.Euler(eulerAngles);
        public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        /// <summary>
        /// Unity's enumerator reads children live by index, so reparenting during a foreach changes
        /// what it visits; this stub walks a copy taken when the loop starts.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        static Vector3 Divide(Vector3 v, Vector3 scale) => new Vector3(
            scale.x == 0f ? 0f : v.x / scale.x, scale.y == 0f ? 0f : v.y / scale.y, scale.z == 0f ? 0f : v.z / scale.z);
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Unity measures anchoredPosition from the anchor reference point; here it is just the
            // local x and y.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
