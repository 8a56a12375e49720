// Stand-in for the Unity engine (UnityEngine): Rect, Bounds, Ray and the raycast hit structs.
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Rect : IEquatable<Rect>
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) { }

        public static Rect zero => new Rect(0f, 0f, 0f, 0f);
        public Vector2 position { get => new Vector2(x, y); set { x = value.x; y = value.y; } }
        public Vector2 size { get => new Vector2(width, height); set { width = value.x; height = value.y; } }
        public Vector2 center => new Vector2(x + width / 2f, y + height / 2f);
        /// <summary>
        /// The min and max edges here are the smaller and larger of x and x + width (likewise for
        /// y), so a rect at x 5 with width -2 gives xMin 3 and xMax 5, and Contains accepts 4.
        /// Unity's xMin returns the stored x (5) and xMax returns x + width (3). Unity's Contains
        /// handles such a reversed rect only when its allowInverse argument is true.
        /// </summary>
        public float xMin => Math.Min(x, x + width);
        public float xMax => Math.Max(x, x + width);
        public float yMin => Math.Min(y, y + height);
        public float yMax => Math.Max(y, y + height);

        public bool Contains(Vector2 point) => point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
        public bool Contains(Vector3 point) => Contains((Vector2)point);

        public static bool operator ==(Rect a, Rect b) => a.Equals(b);
        public static bool operator !=(Rect a, Rect b) => !a.Equals(b);
        public bool Equals(Rect other) => x == other.x && y == other.y && width == other.width && height == other.height;
        public override bool Equals(object other) => other is Rect r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(x, y, width, height);
        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
    }

    [Serializable]
    public struct Bounds : IEquatable<Bounds>
    {
        Vector3 m_Center, m_Extents;

        public Bounds(Vector3 center, Vector3 size) { m_Center = center; m_Extents = size * 0.5f; }

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 extents { get => m_Extents; set => m_Extents = value; }
        public Vector3 size { get => m_Extents * 2f; set => m_Extents = value * 0.5f; }
        public Vector3 min { get => m_Center - m_Extents; set => SetMinMax(value, max); }
        public Vector3 max { get => m_Center + m_Extents; set => SetMinMax(min, value); }

        public void SetMinMax(Vector3 min, Vector3 max) { m_Extents = (max - min) * 0.5f; m_Center = min + m_Extents; }
        public void Encapsulate(Vector3 point) => SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point));
        public void Encapsulate(Bounds bounds) { Encapsulate(bounds.min); Encapsulate(bounds.max); }

        public static bool operator ==(Bounds a, Bounds b) => a.center == b.center && a.extents == b.extents;
        public static bool operator !=(Bounds a, Bounds b) => !(a == b);
        public bool Equals(Bounds other) => m_Center.Equals(other.m_Center) && m_Extents.Equals(other.m_Extents);
        public override bool Equals(object other) => other is Bounds b && Equals(b);
        public override int GetHashCode() => HashCode.Combine(m_Center, m_Extents);
        public override string ToString() => $"Center: {m_Center}, Extents: {m_Extents}";
    }

    public struct Ray
    {
        Vector3 m_Origin, m_Direction;

        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get => m_Origin; set => m_Origin = value; }
        public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
        public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
        public override string ToString() => $"Origin: {m_Origin}, Dir: {m_Direction}";
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Vector2 point { get; set; }
        public float distance { get; set; }
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }
}
