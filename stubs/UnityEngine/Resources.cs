// Stand-in for the Unity engine (UnityEngine): Resources.Load from the Resources folder beside the
// program, and prefabs written as JSON. Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using StbImageSharp;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>The asset at this path, without its extension; null where there is none.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var key = typeof(T).Name + ":" + path;
            if (loaded.TryGetValue(key, out var asset)) return (T)asset;
            var dir = Path.GetDirectoryName(Path.Combine(root, path));
            // The first file with a matching name is taken, whatever its extension; Unity picks
            // among same-named assets by the type asked for.
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            // An AudioClip is made empty, with no sound data, unlike Unity, which loads the file's
            // audio.
            asset = typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) }
                : typeof(T) == typeof(Texture2D) ? Png(file)
                : typeof(T) == typeof(Sprite) ? new Sprite { texture = Png(file) }
                : typeof(T) == typeof(AudioClip) ? new AudioClip()
                : typeof(T) == typeof(GameObject) ? Prefab.Load(File.ReadAllText(file))
                : null;
            asset.name = Path.GetFileNameWithoutExtension(file);
            loaded[key] = asset;
            return (T)asset;
        }

        static Texture2D Png(string file)
        {
            var image = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
            var texture = new Texture2D(image.Width, image.Height);
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                {
                    int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                    var d = image.Data;
                    texture.SetPixel(x, y, new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f));
                }
            return texture;
        }
    }

    /// <summary>A prefab: an object tree with its name, tag, active flag, local position and scale,
    /// and its components by type name with their values. References to other objects of the
    /// prefab are paths from its root; a Button's "tap" names the "Component.Method" it calls.</summary>
    static class Prefab
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        /// <summary>The loaded prefab itself is not in the scene.</summary>
        internal static GameObject Load(string json)
        {
            GameObject.offScene = true;
            try { return Build(json); }
            finally { GameObject.offScene = false; }
        }

        internal static GameObject Instantiate(GameObject prefab)
        {
            Engine.suspendAwake++;
            GameObject copy;
            try { copy = Build(prefab.prefabJson); }
            finally { Engine.suspendAwake--; }
            copy.name += "(Clone)";
            if (copy.activeInHierarchy) Engine.AwakeTree(copy);
            return copy;
        }

        static GameObject Build(string json)
        {
            var values = new List<(Component, JsonElement)>();
            var root = Node(JsonDocument.Parse(json).RootElement, null, values);
            root.prefabJson = json;
            foreach (var (component, node) in values)
                foreach (var p in node.EnumerateObject().Where(p => p.Name != "t"))
                {
                    if (p.Name == "tap")
                    {
                        var call = p.Value.GetString().Split('.');
                        var target = component.gameObject.GetComponent(TypeOf(call[0]));
                        ((Button)component).onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call[1]));
                        continue;
                    }
                    var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                    var field = component.GetType().GetField(p.Name, flags);
                    var property = component.GetType().GetProperty(p.Name, flags);
                    var value = Value(p.Value, field?.FieldType ?? property.PropertyType, root.transform);
                    if (field != null) field.SetValue(component, value); else property.SetValue(component, value);
                }
            return root;
        }

        static GameObject Node(JsonElement node, Transform parent, List<(Component, JsonElement)> values)
        {
            var g = new GameObject(node.GetProperty("name").GetString());
            if (node.TryGetProperty("tag", out var v)) g.tag = v.GetString();
            if (node.TryGetProperty("active", out v)) g.active = v.GetBoolean();
            g.transform.SetParent(parent);
            if (node.TryGetProperty("pos", out v)) g.transform.localPosition = (Vector3)Value(v, typeof(Vector3), null);
            if (node.TryGetProperty("scale", out v)) g.transform.localScale = (Vector3)Value(v, typeof(Vector3), null);
            if (node.TryGetProperty("c", out v))
                foreach (var c in v.EnumerateArray())
                    values.Add((g.AddComponent(TypeOf(c.GetProperty("t").GetString())), c));
            if (node.TryGetProperty("ch", out v))
                foreach (var child in v.EnumerateArray()) Node(child, g.transform, values);
            return g;
        }

        static Type TypeOf(string name)
        {
            if (!types.TryGetValue(name, out var type))
                types[name] = type = typeof(Prefab).Assembly.GetTypes().First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            return type;
        }

        static object Value(JsonElement v, Type type, Transform root)
        {
            if (type == typeof(Vector3)) return new Vector3(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle());
            if (type.IsArray)
            {
                var array = Array.CreateInstance(type.GetElementType(), v.GetArrayLength());
                for (int i = 0; i < array.Length; i++) array.SetValue(Value(v[i], type.GetElementType(), root), i);
                return array;
            }
            if (type == typeof(GameObject)) return root.Find(v.GetString()).gameObject;
            if (typeof(Component).IsAssignableFrom(type))
            {
                var t = v.GetString() == "" ? root : root.Find(v.GetString());
                return type == typeof(Transform) ? t : t.gameObject.GetComponent(type);
            }
            return v.Deserialize(type);
        }
    }
}
