// Stand-in for the Unity engine (UnityEngine): Material (named shader properties as plain values) and Shader.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name ?? "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

        public Color GetColor(string name) => Get(name, Color.white);
        public void SetColor(string name, Color value) => properties[name] = value;
        public float GetFloat(string name) => Get(name, 0f);
        public void SetFloat(string name, float value) => properties[name] = value;
        public Vector4 GetVector(string name) => Get(name, Vector4.zero);
        public void SetVector(string name, Vector4 value) => properties[name] = value;
        public Texture GetTexture(string name) => Get<Texture>(name, null);
        public void SetTexture(string name, Texture value) => properties[name] = value;
        public Vector2 GetTextureOffset(string name) => Get(name + "_Offset", Vector2.zero);
        public void SetTextureOffset(string name, Vector2 value) => properties[name + "_Offset"] = value;

        T Get<T>(string name, T fallback) => properties.TryGetValue(name, out object value) && value is T t ? t : fallback;

        internal override Object CloneAsset()
        {
            var copy = (Material)base.CloneAsset();
            copy.properties = new Dictionary<string, object>(properties);
            return copy;
        }
    }

    public sealed class Shader : Object
    {
        Shader(string name) => this.name = name;

        /// <summary>
        /// Any name gives a new Shader here, never null, so two calls with the same name give
        /// objects that are not ==; Unity returns null for an unknown shader name.
        /// </summary>
        public static Shader Find(string name) => new Shader(name);
    }
}
