// Stand-in for Unity's prefab assets: reads a view file (Resources/<path>.json) into a prefab, a GameObject tree
// outside the scene. One JSON object a GameObject:
//   { "name": "...", "tag": "...", "active": true, "anchorMin": [x, y], "anchorMax": [x, y], "sizeDelta": [x, y],
//     "anchoredPosition": [x, y],
//     "components": [ { "type": "ClassName", "publicField": value, ... } ], "children": [ ... ] }
// Component types are found by class name in the loaded assemblies that use this engine (the game's, this one).
// Field values: for a GameObject or component field, a path of child names from the view's root ("" is the
// root), giving that object or that component on it; for a [Serializable] class, an object filled the same
// way; numbers, strings and booleans as they are; Vector2 [x, y]; colours [r, g, b(, a)] in 0..255, for Color
// fields as well as Color32 ones. An unknown type, field or path is an error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class ViewFile
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Load(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                List<(Component, JsonElement)> fields = new List<(Component, JsonElement)>();
                GameObject root = Build(doc.RootElement, null, fields);
                foreach ((Component component, JsonElement element) in fields)
                    foreach (JsonProperty p in element.EnumerateObject())
                        if (p.Name != "type") SetMember(component, p.Name, p.Value, root);
                return root;
            }
        }

        static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> fields)
        {
            GameObject g = new GameObject(e.TryGetProperty("name", out JsonElement name) ? name.GetString() : "GameObject", true);
            if (e.TryGetProperty("tag", out JsonElement tag)) g.tag = tag.GetString();
            if (e.TryGetProperty("active", out JsonElement active)) g.activeSelf = active.GetBoolean();
            RectTransform rt = (RectTransform)g.transform;
            foreach (string key in new[] { "anchorMin", "anchorMax", "sizeDelta", "anchoredPosition" })
                if (e.TryGetProperty(key, out JsonElement v)) SetMember(rt, key, v, g);
            if (!(parent is null))
            {
                rt.parentT = parent;
                parent.children.Add(rt);
            }
            if (e.TryGetProperty("components", out JsonElement components))
                foreach (JsonElement c in components.EnumerateArray())
                    fields.Add((g.AddComponent(FindType(c.GetProperty("type").GetString())), c));
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray())
                    Build(child, rt, fields);
            return g;
        }

        static void SetMember(object target, string key, JsonElement value, GameObject root)
        {
            Type type = target.GetType();
            FieldInfo field = type.GetField(key, BindingFlags.Instance | BindingFlags.Public);
            if (field != null) { field.SetValue(target, Value(value, field.FieldType, root)); return; }
            PropertyInfo property = type.GetProperty(key, BindingFlags.Instance | BindingFlags.Public);
            if (property != null && property.CanWrite) { property.SetValue(target, Value(value, property.PropertyType, root)); return; }
            throw new InvalidOperationException("View file: " + type.Name + " has no public field " + key);
        }

        static object Value(JsonElement v, Type type, GameObject root)
        {
            if (v.ValueKind == JsonValueKind.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(GameObject)) return Path(root, v.GetString());
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component c = Path(root, v.GetString()).GetComponent(type);
                if (c is null) throw new InvalidOperationException("View file: no " + type.Name + " at '" + v.GetString() + "'");
                return c;
            }
            if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            if (type == typeof(bool)) return v.GetBoolean();
            if (type.IsPrimitive) return Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
            if (type == typeof(Vector2) || type == typeof(Color) || type == typeof(Color32))
            {
                float[] n = v.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
                float At(int i, float otherwise) { return i < n.Length ? n[i] : otherwise; }
                if (type == typeof(Vector2)) return new Vector2(At(0, 0), At(1, 0));
                Color32 c = new Color32((byte)At(0, 0), (byte)At(1, 0), (byte)At(2, 0), (byte)At(3, 255));
                return type == typeof(Color) ? (object)(Color)c : c;
            }
            if (v.ValueKind == JsonValueKind.Object && type.IsClass)
            {
                object o = Activator.CreateInstance(type, true);
                foreach (JsonProperty p in v.EnumerateObject()) SetMember(o, p.Name, p.Value, root);
                return o;
            }
            throw new InvalidOperationException("View file: cannot read " + v.GetRawText() + " as " + type.Name);
        }

        /// <summary>Child names from the root, '/' between; "" is the root.</summary>
        static GameObject Path(GameObject root, string path)
        {
            GameObject g = root;
            if (path != "")
                foreach (string part in path.Split('/'))
                {
                    g = Player.Pick(g.transform.children.Select(t => t.gameObject).ToList(), part, false);
                    if (g is null) throw new InvalidOperationException("View file " + root.name + ": no object at '" + path + "'");
                }
            return g;
        }

        static Type FindType(string name)
        {
            if (types.TryGetValue(name, out Type found)) return found;
            if (!AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == "Game"))
                try { Assembly.Load("Game"); } catch (IOException) { }
            found = AppDomain.CurrentDomain.GetAssemblies().Where(UsesEngine)
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t));
            if (found is null) throw new InvalidOperationException("View file: no component type " + name);
            types[name] = found;
            return found;
        }

        /// <summary>This assembly, or one that references it (the game's).</summary>
        internal static bool UsesEngine(Assembly a)
        {
            return a == typeof(ViewFile).Assembly || a.GetReferencedAssemblies().Any(n => n.Name == typeof(ViewFile).Assembly.GetName().Name);
        }
    }
}
