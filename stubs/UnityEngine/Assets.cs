// Stand-in for the Unity engine (UnityEngine): TextAsset, Font and AssetBundle.
using System;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("") { }
        public TextAsset(string text) => data = Encoding.UTF8.GetBytes(text ?? "");
        internal TextAsset(byte[] bytes) => data = bytes;

        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public byte[] bytes => (byte[])data.Clone();
        public override string ToString() => text;
    }

    public sealed class Font : Object { }

    // No asset bundles are shipped: nothing can be loaded from one.
    public sealed class AssetBundle : Object
    {
        AssetBundle() { }

        public Object LoadAsset(string name, Type type) => null;
        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(null);
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
