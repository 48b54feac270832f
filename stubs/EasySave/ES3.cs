// Stand-in for Easy Save's ES3 static API (Save / Load with default / FileExists) on real files.
// One file is a JSON object: key -> {"__type": type full name, "value": ...}. A missing file or key gives
// the default. A value whose type has an ES3Type (ES3Internal.ES3TypeMgr) is written/read through it.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using ES3Internal;

public static class ES3
{
    public static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { IncludeFields = true };

    public static bool FileExists(string filePath) => File.Exists(filePath);

    public static void Save<T>(string key, T value, string filePath)
    {
        var root = ReadFile(filePath) ?? new JsonObject();
        var type = value == null ? typeof(T) : value.GetType();
        JsonNode node;
        var es3Type = ES3TypeMgr.GetES3Type(type) ?? ES3TypeMgr.GetES3Type(typeof(T));
        if (es3Type != null)
        {
            var writer = new ES3Writer();
            es3Type.Write(value, writer);
            node = writer.Properties;
        }
        else node = JsonSerializer.SerializeToNode(value, type, JsonOptions);
        root[key] = new JsonObject { ["__type"] = type.FullName, ["value"] = node };
        var dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllText(filePath, root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
    }

    public static T Load<T>(string key, string filePath, T defaultValue)
    {
        var root = ReadFile(filePath);
        if (root == null || !(root[key] is JsonObject entry)) return defaultValue;
        var valueNode = entry["value"];
        var es3Type = ES3TypeMgr.GetES3Type(typeof(T));
        if (es3Type != null) return (T)es3Type.Read<T>(new ES3Reader((valueNode as JsonObject) ?? new JsonObject()));
        if (valueNode == null) return default;
        return valueNode.Deserialize<T>(JsonOptions);
    }

    static JsonObject ReadFile(string filePath)
    {
        if (!File.Exists(filePath)) return null;
        var text = File.ReadAllText(filePath);
        return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text) as JsonObject;
    }
}

// Stand-in for Easy Save's ES3Writer: collects the properties an ES3Type writes for one value.
public class ES3Writer
{
    public JsonObject Properties = new JsonObject();
}

// Stand-in for Easy Save's ES3Reader: gives an ES3Type the stored properties of one value.
public class ES3Reader
{
    public JsonObject Properties;
    public ES3Reader(JsonObject properties) { Properties = properties; }
}
