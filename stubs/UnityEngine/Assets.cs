// Stand-in for the Unity engine (UnityEngine): TextAsset, Font and AssetBundle.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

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

    // A bundle is plain data: a JSON object whose members are its assets by name, each a view in the format Resources reads.
    public sealed class AssetBundle : Object
    {
        readonly Dictionary<string, JsonElement> assets = new Dictionary<string, JsonElement>();
        readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();

        AssetBundle() { }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            // Data that is not a bundle gives null, as Unity's does.
            var bundle = new AssetBundle();
            try
            {
                using (JsonDocument document = JsonDocument.Parse(binary))
                    foreach (JsonProperty asset in document.RootElement.EnumerateObject()) bundle.assets[asset.Name] = asset.Value.Clone();
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException)
            {
                Debug.LogError("AssetBundle.LoadFromMemory: the data is not a bundle");
                return null;
            }
            return bundle;
        }

        public Object LoadAsset(string name, Type type)
        {
            if (!assets.TryGetValue(name, out JsonElement json)) return null;
            if (!views.TryGetValue(name, out GameObject view)) views[name] = view = Resources.BuildView(json, name);
            return view == null ? null : typeof(Component).IsAssignableFrom(type) ? view.GetComponent(type) : view;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(LoadAsset(name, type));
        public void Unload(bool unloadAllLoadedObjects) => views.Clear();
    }
}
