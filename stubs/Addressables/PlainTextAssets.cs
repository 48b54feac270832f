// Stand-in for Unity's serialized asset files and UnityEngine.Resources: the shipped settings assets and
// prefabs are plain JSON files (copied to <output>/Resources/ and <output>/Addressables/), read here.
// ScriptableObject asset: {"type": "<type full name>", "fields": {"<field>": value, ...}}
//   -> instance with its field initialisers, fields set by reflection, then OnAfterDeserialize, Awake, OnEnable.
// Prefab: {"type": "UnityEngine.GameObject", "name": "...", "active": true,
//          "components": [{"type": "<full name>", "fields": {...}}], "children": [ <same shape> ]}
//   -> a GameObject tree kept out of every scene (Host.MakePrefab). A field value {"ref": "Child/Grandchild"}
//   (optionally with "type": "<component full name>") points at that GameObject (or its component) in the
//   same prefab; "" is the root. Other values are read by System.Text.Json into the field's type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public static class PlainTextAssets
    {
        public static string ResourcesFolder => Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string AddressablesFolder => Path.Combine(AppContext.BaseDirectory, "Addressables");

        static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() },
        };

        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Returns null when the file does not exist.
        public static Object LoadFile(string path)
        {
            if (!File.Exists(path)) return null;
            var json = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            var typeName = (string)json["type"];
            if (typeName == "UnityEngine.GameObject") return BuildPrefab(json);

            var type = FindType(typeName);
            var asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileNameWithoutExtension(path);
            SetFields(asset, json["fields"] as JsonObject, null);
            (asset as ISerializationCallbackReceiver)?.OnAfterDeserialize();
            Messages.Send(asset, "Awake");
            Messages.Send(asset, "OnEnable");
            return asset;
        }

        public static Type FindType(string fullName) =>
            typeof(PlainTextAssets).Assembly.GetType(fullName) ?? Type.GetType(fullName)
            ?? throw new InvalidDataException($"Unknown type '{fullName}' in asset file");

        static GameObject BuildPrefab(JsonObject json)
        {
            var paths = new Dictionary<string, GameObject>();
            var nodes = new List<(GameObject go, JsonObject json)>();
            var root = MakeTree(json, null, "", paths, nodes);
            Host.MakePrefab(root);
            var pending = new List<(Component, JsonObject)>();
            foreach (var (go, node) in nodes)
                foreach (var c in (node["components"] as JsonArray ?? new JsonArray()).Select(n => n.AsObject()))
                {
                    // A component that is already there (the Transform, or one added through RequireComponent)
                    // is used once before another of that type is added.
                    var type = FindType((string)c["type"]);
                    var component = go.GetComponents<Component>().FirstOrDefault(x => x.GetType() == type && !pending.Any(p => p.Item1 == x))
                        ?? go.AddComponent(type);
                    pending.Add((component, c["fields"] as JsonObject));
                }
            foreach (var (component, fields) in pending) SetFields(component, fields, paths);
            foreach (var (go, node) in nodes)
                if (node["active"] is JsonNode a && !(bool)a) go.SetActive(false);
            return root;
        }

        static GameObject MakeTree(JsonObject json, GameObject parent, string path, Dictionary<string, GameObject> paths, List<(GameObject, JsonObject)> nodes)
        {
            var go = new GameObject((string)json["name"] ?? "GameObject");
            if (parent != null) go.transform.SetParent(parent.transform, false);
            paths[path] = go;
            nodes.Add((go, json));
            foreach (var child in (json["children"] as JsonArray ?? new JsonArray()).Select(n => n.AsObject()))
                MakeTree(child, go, path == "" ? (string)child["name"] : path + "/" + (string)child["name"], paths, nodes);
            return go;
        }

        static void SetFields(object target, JsonObject fields, Dictionary<string, GameObject> paths)
        {
            foreach (var (name, node) in fields ?? new JsonObject())
            {
                var field = FindField(target.GetType(), name) ?? throw new InvalidDataException($"{target.GetType().FullName} has no field '{name}'");
                field.SetValue(target, Convert(node, field.FieldType, paths));
            }
            // As Unity's deserializer does: null serialized arrays, lists and [Serializable] classes get instances.
            Cloner.FillNulls(target);
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Fields);
                if (f != null) return f;
            }
            return null;
        }

        static object Convert(JsonNode node, Type type, Dictionary<string, GameObject> paths)
        {
            if (node == null) return null;
            if (node is JsonObject o && o.ContainsKey("ref"))
            {
                var path = (string)o["ref"];
                if (paths == null || !paths.TryGetValue(path, out var go)) throw new InvalidDataException($"No object at '{path}' in prefab");
                var wanted = o["type"] != null ? FindType((string)o["type"]) : type;
                if (wanted == typeof(GameObject) || wanted == typeof(Object)) return go;
                return go.GetComponent(wanted) ?? throw new InvalidDataException($"No {wanted.FullName} at '{path}' in prefab");
            }
            if (node is JsonArray arr)
            {
                var elem = type.IsArray ? type.GetElementType() : type.IsGenericType ? type.GetGenericArguments()[0] : null;
                if (elem != null)
                {
                    var items = arr.Select(n => Convert(n, elem, paths)).ToArray();
                    if (type.IsArray)
                    {
                        var array = Array.CreateInstance(elem, items.Length);
                        for (var i = 0; i < items.Length; i++) array.SetValue(items[i], i);
                        return array;
                    }
                    var list = (IList)Activator.CreateInstance(type);
                    foreach (var item in items) list.Add(item);
                    return list;
                }
            }
            return node.Deserialize(type, Options);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();
        static Resources() { Host.OnReset += _loaded.Clear; }

        // The build copies Resources folders flat, so the file is <output>/Resources/<file name of path>.json.
        public static T Load<T>(string path) where T : Object
        {
            if (!_loaded.TryGetValue(path, out var asset) || asset == null)
            {
                asset = PlainTextAssets.LoadFile(Path.Combine(PlainTextAssets.ResourcesFolder, Path.GetFileName(path) + ".json"));
                if (asset != null) _loaded[path] = asset;
            }
            return asset as T;
        }
    }
}
