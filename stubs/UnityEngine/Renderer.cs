// Stand-in for the Unity engine (UnityEngine): Renderer, SpriteRenderer and MeshRenderer (plain state, nothing is drawn).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_SharedMaterial;
        [NonSerialized] bool m_MaterialIsInstance;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => m_SharedMaterial;
            set { m_SharedMaterial = value; m_MaterialIsInstance = false; }
        }

        // The renderer's own copy of its shared material, made on first use.
        public Material material
        {
            get
            {
                if (!m_MaterialIsInstance)
                {
                    m_SharedMaterial = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material(Shader.Find("Sprites/Default"));
                    m_MaterialIsInstance = true;
                }
                return m_SharedMaterial;
            }
            set => sharedMaterial = value;
        }

        // World-space box around the local bounds.
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds;
                var world = new Bounds(transform.TransformPoint(local.center), Vector3.zero);
                Vector3 e = local.extents;
                for (int i = 0; i < 8; i++)
                    world.Encapsulate(transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
                return world;
            }
        }

        internal virtual Bounds LocalBounds => new Bounds(Vector3.zero, Vector3.zero);
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        internal override Bounds LocalBounds => sprite != null ? sprite.bounds : base.LocalBounds;
    }

    /// <summary>
    /// Unlike Unity, where a MeshRenderer's bounds come from the mesh of its MeshFilter, this one
    /// keeps the zero-size local bounds, so its bounds are a point at the transform's position.
    /// </summary>
    public class MeshRenderer : Renderer { }
}
