// Stand-in for the Unity engine (UnityEngine): Resources, loading views (prefabs), text assets and placeholder art from one folder.
//
// The resources folder is chosen by the host (EngineHost.Start; default: <program folder>/Resources); a path is relative to it,
// '/'-separated, without extension. When the host names an app, the app's own folder (<resources>/<app>) is looked in first.
//   GameObject      <path>.json holding a view (below): a template that Instantiate clones; it is not in the scene.
//   TextAsset       the raw bytes of <path>.json, <path>.txt, <path>.xml or <path>.bytes (the first that exists).
//   a Component T   the view's root component of type T.
//   anything else   (Sprite, Texture2D, AudioClip, Material, Font, ...) a blank placeholder named after the path's last part.
//   Load(path)      the view if <path>.json is one, else the text asset, else null.
//
// View format: one JSON object per GameObject; a file is a view when its top-level object has a "components" or "children" array.
//   {
//     "name": "Root",                      optional; default: the path's last part (root) or "GameObject"
//     "active": true,                      optional, default true
//     "tag": "Untagged", "layer": 0,       optional
//     "position": [x, y, z],               local position ("localPosition" is the same), optional
//     "rotation": [x, y, z],               local Euler angles, optional
//     "scale": [x, y, z],                  local scale, optional
//     "components": [ { "type": "MelriRia.Lobby", "fields": { "fieldName": value, ... } }, ... ],
//     "children": [ { ...a GameObject... }, ... ]
//   }
//   "type" is a full or simple type name searched in all loaded assemblies (e.g. "UnityEngine.BoxCollider", "tk2dTextMesh");
//   a type already added (e.g. through [RequireComponent]) is reused. Transform may be listed to set its fields.
//   "fields" names serialized fields (public or [SerializeField], base classes included); when there is no such field, a
//   writable public property the engine declares is used (e.g. "enabled", "color", "sprite", "size", "orthographicSize").
//   Values: numbers, strings, booleans, enums by name (or number), arrays for arrays and List<T>, objects for [Serializable]
//   classes and structs; Vector2/3/4 [x, y, z, w], Color [r, g, b] or [r, g, b, a], Rect [x, y, width, height], Quaternion
//   [Euler x, y, z] (or {"x": ...} objects, as JsonUtility writes them).
//   Engine object references:
//     {"ref": "Child/Grandchild"}                         a GameObject of this view, by path from its root ("" or "." = root);
//                                                         for a Transform or Component field, that object's Transform/component
//     {"ref": "Child/Path", "component": "TypeName"}      a component on that object (simple or full type name)
//     {"asset": "path", "type": "Sprite"}                 Resources.Load(path, type); "type" defaults to the field's type
//     "path"                                              the same, with the field's type
//     {"prefab": "OtherView"}                             another view's template (or its component, for a Component field)
//     null                                                nothing
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> views = new Dictionary<string, GameObject>();
        static readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
        static readonly Dictionary<(string, Type), Type> typesByName = new Dictionary<(string, Type), Type>();

        internal static string Folder { get; private set; }
        static string appFolder;

        internal static void Reset(string folder, string app = null)
        {
            Folder = Path.GetFullPath(folder);
            appFolder = string.IsNullOrEmpty(app) ? null : Path.Combine(Folder, app);
            views.Clear();
            assets.Clear();
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance ?? typeof(Object);
            path = (path ?? "").Replace('\\', '/').Trim().Trim('/');
            if (type == typeof(Object)) return (Object)LoadView(path) ?? LoadText(path);
            if (type == typeof(GameObject)) return LoadView(path);
            if (typeof(TextAsset).IsAssignableFrom(type)) return LoadText(path);
            if (typeof(Component).IsAssignableFrom(type)) return LoadView(path)?.GetComponent(type);
            return LoadPlaceholder(path, type);
        }

        public static ResourceRequest LoadAsync(string path) => new ResourceRequest(Load(path));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest(Load<T>(path));
        public static ResourceRequest LoadAsync(string path, Type type) => new ResourceRequest(Load(path, type));
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation(Time.frameCount);

        static string FileFor(string path, string extension) =>
            FileIn(appFolder, path, extension) ?? FileIn(Folder, path, extension);

        static string FileIn(string folder, string path, string extension) =>
            folder == null ? null : Path.Combine(folder, path + extension) is string file && File.Exists(file) ? file : null;

        static string LastPart(string path) => path.Substring(path.LastIndexOf('/') + 1);

        static TextAsset LoadText(string path)
        {
            if (assets.TryGetValue((path, typeof(TextAsset)), out Object cached) && cached != null) return (TextAsset)cached;
            foreach (string extension in new[] { ".json", ".txt", ".xml", ".bytes" })
                if (FileFor(path, extension) is string file)
                    return (TextAsset)(assets[(path, typeof(TextAsset))] = new TextAsset(File.ReadAllBytes(file)) { name = LastPart(path) });
            return null;
        }

        static Object LoadPlaceholder(string path, Type type)
        {
            if (assets.TryGetValue((path, type), out Object cached) && cached != null) return cached;
            string name = LastPart(path);
            Object asset;
            if (type == typeof(Texture2D) || type == typeof(Texture)) asset = new Texture2D(2, 2);
            else if (type == typeof(Sprite)) asset = Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f));
            else if (type == typeof(Material)) asset = new Material(Shader.Find("Sprites/Default"));
            else if (type == typeof(Shader)) asset = Shader.Find(name);
            else if (!type.IsAbstract && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                asset = (Object)Activator.CreateInstance(type, true);
            else
            {
                Debug.LogWarning($"Resources: no placeholder can be made for '{path}' of type {type.Name}.");
                return null;
            }
            asset.name = name;
            return assets[(path, type)] = asset;
        }

        // ---- views ----

        static GameObject LoadView(string path)
        {
            if (views.TryGetValue(path, out GameObject cached)) return cached;
            if (FileFor(path, ".json") is not string file) return null;
            using JsonDocument document = ParseView(file, path);
            if (document == null || !IsView(document.RootElement)) return null;
            return views[path] = BuildView(document.RootElement, path);
        }

        // A view (template) from its JSON, e.g. one that an asset bundle holds.
        internal static GameObject BuildView(JsonElement json, string path)
        {
            if (!IsView(json)) return null;
            var fields = new List<(Component, JsonElement)>();
            GameObject root = Build(json, null, LastPart(path), path, fields);
            foreach ((Component component, JsonElement values) in fields) SetFields(component, values, root, path);
            return root;
        }

        static JsonDocument ParseView(string file, string path)
        {
            try
            {
                return JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
            }
            catch (JsonException e)
            {
                Debug.LogError($"Resources: '{path}.json' is not valid JSON: {e.Message}");
                return null;
            }
        }

        static bool IsView(JsonElement json) =>
            json.ValueKind == JsonValueKind.Object && (json.TryGetProperty("components", out JsonElement c) && c.ValueKind == JsonValueKind.Array
                || json.TryGetProperty("children", out JsonElement k) && k.ValueKind == JsonValueKind.Array);

        static GameObject Build(JsonElement json, GameObject parent, string defaultName, string view, List<(Component, JsonElement)> fields)
        {
            var g = new GameObject(json.TryGetProperty("name", out JsonElement name) ? name.GetString() : defaultName, true);
            if (parent != null) g.transform.SetParent(parent.transform, false);
            if (json.TryGetProperty("active", out JsonElement active)) g.SetActive(active.GetBoolean());
            if (json.TryGetProperty("tag", out JsonElement tag)) g.tag = tag.GetString();
            if (json.TryGetProperty("layer", out JsonElement layer)) g.layer = layer.GetInt32();
            if (json.TryGetProperty("position", out JsonElement position) || json.TryGetProperty("localPosition", out position))
                g.transform.localPosition = (Vector3)JsonValues.Read(position, typeof(Vector3), null);
            if (json.TryGetProperty("rotation", out JsonElement rotation))
                g.transform.localRotation = (Quaternion)JsonValues.Read(rotation, typeof(Quaternion), null);
            if (json.TryGetProperty("scale", out JsonElement scale))
                g.transform.localScale = (Vector3)JsonValues.Read(scale, typeof(Vector3), null);

            var listed = new List<Component>();
            if (json.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement entry in components.EnumerateArray())
                {
                    string typeName = entry.GetProperty("type").GetString();
                    Type type = TypeByName(typeName, typeof(Component));
                    if (type == null)
                    {
                        Debug.LogError($"View '{view}': unknown component type '{typeName}'.");
                        continue;
                    }
                    Component component = g.components.Find(c => c.GetType() == type && !listed.Contains(c)) ?? g.AddComponent(type);
                    if (component == null) continue;
                    listed.Add(component);
                    if (entry.TryGetProperty("fields", out JsonElement values)) fields.Add((component, values.Clone()));
                }
            if (json.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, g, "GameObject", view, fields);
            return g;
        }

        static void SetFields(Component component, JsonElement values, GameObject root, string view)
        {
            Type type = component.GetType();
            Object Resolve(JsonElement json, Type wanted) => ResolveReference(json, wanted, root, view);
            foreach (JsonProperty property in values.EnumerateObject())
            {
                try
                {
                    if (Array.Find(Serialization.Fields(type), f => f.Name == property.Name) is FieldInfo field)
                        field.SetValue(component, JsonValues.Read(property.Value, field.FieldType, Resolve));
                    else if (type.GetProperty(property.Name) is PropertyInfo p && p.CanWrite && p.DeclaringType.Namespace == "UnityEngine")
                        p.SetValue(component, JsonValues.Read(property.Value, p.PropertyType, Resolve));
                    else
                        Debug.LogError($"View '{view}': {type.Name} has no serialized field '{property.Name}'.");
                }
                catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidOperationException || e is OverflowException)
                {
                    Debug.LogError($"View '{view}': bad value for {type.Name}.{property.Name}: {e.Message}");
                }
            }
        }

        static Object ResolveReference(JsonElement json, Type wanted, GameObject root, string view)
        {
            Object found = null;
            if (json.ValueKind == JsonValueKind.String)
                found = Load(json.GetString(), wanted);
            else if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty("ref", out JsonElement reference))
            {
                string path = reference.GetString();
                GameObject target = path == "" || path == "." ? root : root.transform.Find(path)?.gameObject;
                if (target == null)
                    Debug.LogError($"View '{view}': no object '{path}' to refer to.");
                else if (json.TryGetProperty("component", out JsonElement componentName))
                    found = target.GetComponent(TypeByName(componentName.GetString(), typeof(Component)) ?? typeof(void));
                else
                    found = AsWanted(target, wanted);
            }
            else if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty("asset", out JsonElement asset))
                found = Load(asset.GetString(), json.TryGetProperty("type", out JsonElement typeName) ? TypeByName(typeName.GetString(), typeof(Object)) : wanted);
            else if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty("prefab", out JsonElement prefab))
                found = AsWanted(LoadView(prefab.GetString()), wanted);
            else if (json.ValueKind != JsonValueKind.Null)
                Debug.LogError($"View '{view}': {json.GetRawText()} is not a reference.");
            if (found == null || wanted.IsInstanceOfType(found)) return found;
            Debug.LogError($"View '{view}': {found.name} is not a {wanted.Name}.");
            return null;
        }

        static Object AsWanted(GameObject g, Type wanted) =>
            g == null || wanted.IsInstanceOfType(g) ? g : typeof(Component).IsAssignableFrom(wanted) ? g.GetComponent(wanted) : g;

        // A type derived from baseType by full name, as "UnityEngine." + name, or by simple name, in the loaded
        // assemblies and then in the assemblies beside the program.
        internal static Type TypeByName(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (typesByName.TryGetValue((name, baseType), out Type cached)) return cached;
            Type found = Search(name, baseType);
            if (found == null)
            {
                foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    try { Assembly.LoadFrom(dll); }
                    catch (Exception e) when (e is BadImageFormatException || e is FileLoadException) { }
                found = Search(name, baseType);
            }
            if (found != null) typesByName[(name, baseType)] = found;
            return found;
        }

        static Type Search(string name, Type baseType)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (string fullName in new[] { name, "UnityEngine." + name })
                foreach (Assembly assembly in assemblies)
                    if (assembly.GetType(fullName) is Type exact && baseType.IsAssignableFrom(exact)) return exact;
            foreach (Assembly assembly in assemblies)
            {
                if (assembly.IsDynamic) continue;
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
                if (Array.Find(types, t => t.Name == name && baseType.IsAssignableFrom(t)) is Type bySimpleName) return bySimpleName;
            }
            return null;
        }
    }
}
