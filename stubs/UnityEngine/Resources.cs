// Stand-in for Unity's asset loading and serialisation (UnityEngine.Resources, Object.Instantiate), not Unity itself:
// assets are files in the output's Resources/ folder — text assets (.xml/.txt), ScriptableObjects and prefabs as JSON
// (see README.md for the prefab format); art the game has not got (sprites, sounds, clips...) is a blank placeholder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        private static readonly Type[] artTypes = { typeof(Sprite), typeof(Texture), typeof(AudioClip), typeof(AnimationClip), typeof(Material), typeof(GUISkin) };

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            var key = type.FullName + ":" + path;
            Object asset;
            if (!cache.TryGetValue(key, out asset))
                cache[key] = asset = Read(path, type);
            return asset;
        }

        internal static bool IsArt(Type type)
        {
            return artTypes.Any(t => t.IsAssignableFrom(type));
        }

        private static Object Read(string path, Type type)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (type == typeof(TextAsset))
            {
                // Only .xml and .txt files are tried, in that order. Unity also loads .json,
                // .bytes, .csv, .html, .htm, .yaml and .fnt files as text assets.
                var text = new[] { ".xml", ".txt" }.Select(e => file + e).FirstOrDefault(File.Exists);
                return text == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(text) };
            }
            // Art types never touch the disk: a blank object named after the path's last part
            // comes back even when no such file exists. Unity returns null for a path with no
            // asset.
            if (IsArt(type))
                return Placeholder(Path.GetFileName(path), type);
            if (!File.Exists(file + ".json"))
                return null;
            using (var json = JsonDocument.Parse(File.ReadAllText(file + ".json")))
            {
                if (typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    var asset = (Object)Activator.CreateInstance(type, true);
                    Serializer.Fill(asset, json.RootElement, AssetReference);
                    asset.name = Path.GetFileName(path);
                    return asset;
                }
                var prefab = Prefab(json.RootElement);
                return type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
        }

        private static Object Placeholder(string name, Type type)
        {
            var art = (Object)Activator.CreateInstance(type, true);
            art.name = name;
            return art;
        }

        private static object AssetReference(string value, Type type)
        {
            if (!value.StartsWith("@"))
                return IsArt(type) ? Placeholder(value, type) : Load(value, type);
            var prefab = Load(value.Substring(1), typeof(GameObject)) as GameObject;
            if (prefab == null || !typeof(Component).IsAssignableFrom(type))
                return prefab ?? Load(value.Substring(1), type);
            return prefab.GetComponent(type);
        }

        private static GameObject Prefab(JsonElement root)
        {
            var objects = new Dictionary<string, GameObject>();
            var fields = new List<Tuple<Component, JsonElement>>();
            var prefab = Build(root, null, null, objects, fields);
            Func<string, Type, object> references = (value, type) =>
            {
                if (!value.StartsWith("#"))
                    return AssetReference(value, type);
                var target = objects[value.Substring(1)];
                return type == typeof(GameObject) ? (object)target : target.GetComponent(type);
            };
            foreach (var f in fields)
                Serializer.Fill(f.Item1, f.Item2, references);
            return prefab;
        }

        private static GameObject Build(JsonElement e, GameObject parent, string path, Dictionary<string, GameObject> objects, List<Tuple<Component, JsonElement>> fields)
        {
            JsonElement value;
            var name = e.GetProperty("name").GetString();
            var rect = parent != null && parent.transform is RectTransform || e.TryGetProperty("rect", out value) && value.GetBoolean();
            var go = new GameObject(name, rect, false);
            go.active = !e.TryGetProperty("active", out value) || value.GetBoolean();
            if (e.TryGetProperty("pos", out value))
                go.transform.localPosition = (Vector3)Serializer.Read(value, typeof(Vector3), null);
            if (e.TryGetProperty("scale", out value))
                go.transform.localScale = (Vector3)Serializer.Read(value, typeof(Vector3), null);
            if (parent != null)
                go.transform.Link(parent.transform);
            path = path == null ? "" : path == "" ? name : path + "/" + name;
            objects[path] = go;
            if (e.TryGetProperty("components", out value))
                foreach (var c in value.EnumerateArray())
                {
                    var component = (Component)Activator.CreateInstance(Serializer.ComponentType(c.GetProperty("class").GetString()), true);
                    go.Attach(component);
                    fields.Add(Tuple.Create(component, c));
                }
            if (e.TryGetProperty("children", out value))
                foreach (var child in value.EnumerateArray())
                    Build(child, go, path, objects, fields);
            return go;
        }
    }

    /// <summary>Unity's serialisation rules, for JSON assets and for copying objects on Instantiate.</summary>
    internal static class Serializer
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldsOf = new Dictionary<Type, FieldInfo[]>();
        private static Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();

        internal static Type ComponentType(string name)
        {
            Type type;
            if (!componentTypes.TryGetValue(name, out type))
            {
                componentTypes = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
                    .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());
                if (!componentTypes.TryGetValue(name, out type))
                    throw new InvalidOperationException("No component type named " + name);
            }
            return type;
        }

        private static bool IsSerializable(Type t)
        {
            // The check recurses into element types, so nested containers such as int[][],
            // List<List<int>> or a multidimensional int[,] count as serializable here. Unity's
            // serializer skips such fields.
            if (t.IsArray)
                return IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return IsSerializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (fieldsOf.TryGetValue(type, out fields))
                return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType)));
            if (type.Assembly == typeof(Object).Assembly)
                list.AddRange(type.GetFields(BindingFlags.Instance | BindingFlags.Public));
            return fieldsOf[type] = list.ToArray();
        }

        private static object New(Type type)
        {
            return type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true)
                : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static void Fill(object target, JsonElement json, Func<string, Type, object> references)
        {
            JsonElement value;
            foreach (var f in Fields(target.GetType()))
                if (json.TryGetProperty(f.Name, out value))
                    f.SetValue(target, Read(value, f.FieldType, references));
        }

        internal static object Read(JsonElement e, Type type, Func<string, Type, object> references)
        {
            if (e.ValueKind == JsonValueKind.Null)
                return null;
            if (type == typeof(string))
                return e.GetString();
            if (type.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString()) : Enum.ToObject(type, e.GetInt32());
            if (type == typeof(bool))
                return e.GetBoolean();
            if (type.IsPrimitive)
                return Convert.ChangeType(e.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(type))
                return references(e.GetString(), type);
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                var items = e.EnumerateArray().Select(x => Read(x, element, references)).ToList();
                var list = type.IsArray ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (var i = 0; i < items.Count; i++)
                    if (type.IsArray)
                        list[i] = items[i];
                    else
                        list.Add(items[i]);
                return list;
            }
            var result = New(type);
            if (e.ValueKind == JsonValueKind.Array)
            {
                var numbers = e.EnumerateArray().ToList();
                var fields = Fields(type);
                for (var i = 0; i < numbers.Count; i++)
                    fields[i].SetValue(result, Read(numbers[i], fields[i].FieldType, references));
            }
            else
                Fill(result, e, references);
            return result;
        }

        internal static T Clone<T>(T original) where T : Object
        {
            // Only a GameObject or a Component can be cloned. Any other Object, such as a
            // ScriptableObject, makes this cast throw, whereas Unity's Instantiate copies any
            // Object.
            var source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                foreach (var f in Fields(pair.Key.GetType()))
                    f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
            foreach (var g in copy.Hierarchy(true).ToList())
                foreach (var c in g.components.ToList())
                    Engine.Register(c, false);
            if (copy.activeInHierarchy)
                Engine.WakeTree(copy);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform, true) { active = source.active };
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
                copy.transform.Link(parent.transform);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(component);
                map[c] = component;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, copy, map);
            return copy;
        }

        private static object Copy(object value, Dictionary<Object, Object> map)
        {
            // A null field stays null in the copy. Unity does not keep null in fields of a custom
            // serializable class: after serialisation or Instantiate such a field holds a fresh
            // default instance.
            if (value == null)
                return null;
            var type = value.GetType();
            var obj = value as Object;
            Object mapped;
            if (obj != null)
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.Assembly == typeof(Object).Assembly)
                return value;
            var list = value as IList;
            if (list != null)
            {
                var copy = type.IsArray ? (IList)Array.CreateInstance(type.GetElementType(), list.Count) : (IList)Activator.CreateInstance(type);
                for (var i = 0; i < list.Count; i++)
                    if (type.IsArray)
                        copy[i] = Copy(list[i], map);
                    else
                        copy.Add(Copy(list[i], map));
                return copy;
            }
            var result = New(type);
            foreach (var f in Fields(type))
                f.SetValue(result, Copy(f.GetValue(value), map));
            return result;
        }
    }
}
