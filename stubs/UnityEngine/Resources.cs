// Stand-in for Resources, PlayerPrefs and JsonUtility. Resources reads the data files shipped with the
// game (<Resources>/<path>.json, filled with JsonUtility's rules; a text asset may also be <path>.txt);
// art that is not here comes back as a blank placeholder of the asked type. In a data file, a reference to
// another asset is written as its Resources path; an abstract type is met by the concrete type that the
// asset's file name names, or that its "m_Script" names. A prefab file's "m_Children" lists prefabs nested in it;
// "m_Components" adds more components to the object (its fields fill them all; an entry { "m_Type": name, ... }
// sets an engine component's properties), "m_Tag" and "m_LocalPosition" set its tag and place.
// PlayerPrefs keeps its values in a file under persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        private static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();

        /// <summary>The folder of shipped data files; by default "Resources" beside the program.</summary>
        public static string RootPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        static Resources() { EngineLoop.ResetHook += cache.Clear; }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (path == null) return null;
            if (nested != null && nested.TryGetValue(path, out GameObject child)) return type == typeof(GameObject) || type == typeof(Object) ? child : child.GetComponent(type);
            if (cache.TryGetValue((path, type), out Object cached) && cached) return cached;
            string file = Path.Combine(RootPath, path + ".json");
            if (type == typeof(TextAsset) && !File.Exists(file)) file = Path.Combine(RootPath, path + ".txt");
            string json = File.Exists(file) ? File.ReadAllText(file) : null;
            Object asset = Create(path, type, json);
            if (asset != null) { cache[(path, type)] = asset; assets.AddOrUpdate(asset, null); }
            return asset;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var request = new ResourceRequest { asset = Load(path, type) };
            request.Finish();
            return request;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(RootPath, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f)
                .Select(f => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'))).Where(a => a != null).ToArray();
        }

        // Every asset loaded, as long as something holds it (the cache is emptied on each Reset).
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Object, object> assets = new System.Runtime.CompilerServices.ConditionalWeakTable<Object, object>();
        internal static bool IsAsset(Object asset) => asset != null && assets.TryGetValue(asset, out _);

        public static void UnloadAsset(Object asset)
        {
            foreach (var key in cache.Where(p => ReferenceEquals(p.Value, asset)).Select(p => p.Key).ToList()) cache.Remove(key);
        }
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }

        private static IEnumerable<Type> Types(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        private static Object Create(string path, Type type, string json)
        {
            string name = Path.GetFileName(path);
            if (type.IsAbstract && type != typeof(Object))
                type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(t => t.Name == name && !t.IsAbstract && type.IsAssignableFrom(t)) ?? type;
            if (type == typeof(TextAsset))
                return json == null ? null : new TextAsset(json) { name = name };
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                type = ScriptType(json, type);
                if (type.IsAbstract) return null;
                var so = ScriptableObject.CreateInstance(type);
                so.name = name;
                if (json != null) JsonUtility.FromJsonOverwrite(json, so);
                return so;
            }
            if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject) || type == typeof(Object))
            {
                if (type.IsAbstract && type != typeof(Object)) return null;
                // A prefab asked for as an object holds the component its file names in "m_Script".
                bool whole = type == typeof(GameObject) || type == typeof(Object);
                Type component = ScriptType(json, whole ? typeof(Component) : type);
                if (component == typeof(Component)) component = null;
                GameObject prefab = Placeholders.Prefab(name, component);
                Component c = component == null ? null : prefab.GetComponent(component);
                if (json != null) Overwrite(json, prefab, c, path);
                return c != null && !whole ? c : prefab;
            }
            if (type.IsAbstract) return null;
            var blank = (Object)Activator.CreateInstance(type, true);
            blank.name = name;
            if (json != null) JsonUtility.FromJsonOverwrite(json, blank);
            return blank;
        }

        // The prefabs a prefab file lists in "m_Children" are copied under it, named as their files; while
        // its data is read, a reference to one of those paths points at the copy, as in a prefab holding them,
        // and a reference to the file's own path points at the object itself; "<path or name>/<child>" names a
        // copy's child. An entry may also be an object:
        // { "m_Prefab": path, "m_Name": name, ...fields }, a copy named so (referenced by that name) whose
        // components and place take the fields. A nested prefab's data reaches the copies listed before it too
        // (the holder's override in the editor). A blank (or a blank array's items) that the data replaces is dropped.
        private static Dictionary<string, GameObject> nested;
        private static void Overwrite(string json, GameObject prefab, Component component, string path)
        {
            JsonNode node = JsonNode.Parse(json);
            if (node?["m_Components"] is JsonArray parts)
                foreach (JsonNode part in parts)
                {
                    string type = part is JsonObject o ? o["m_Type"].GetValue<string>() : part.GetValue<string>();
                    Component added = prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).First(t => t.Name == type && !t.IsNested && typeof(Component).IsAssignableFrom(t)));
                    Placeholders.Fill(added, 0);
                    // An engine part's own values (a collider's size, a body's constraints) are its properties.
                    if (part is JsonObject values)
                        foreach (var value in values.Where(v => v.Key != "m_Type"))
                        {
                            PropertyInfo property = added.GetType().GetProperty(value.Key);
                            if (property == null) JsonUtility.FromJsonOverwrite(new JsonObject { [value.Key] = value.Value.DeepClone() }.ToJsonString(), added);
                            else property.SetValue(added, typeof(Object).IsAssignableFrom(property.PropertyType) ? Load(value.Value.GetValue<string>(), property.PropertyType)
                                : value.Value.Deserialize(property.PropertyType, new JsonSerializerOptions { IncludeFields = true }));
                        }
                }
            Component[] filled = prefab.GetComponents<Component>().Where(x => x == component || x is MonoBehaviour).ToArray();
            Dictionary<string, GameObject> outer = nested;
            var children = new Dictionary<string, GameObject>(outer ?? new Dictionary<string, GameObject>()) { [path] = prefab };
            try
            {
                if (node?["m_Children"] is JsonArray entries)
                    foreach (JsonNode entry in entries)
                    {
                        string childPath = entry is JsonObject e ? e["m_Prefab"].GetValue<string>() : entry.GetValue<string>();
                        string key = entry is JsonObject n && n["m_Name"] != null ? n["m_Name"].GetValue<string>() : childPath;
                        nested = children;
                        GameObject child = Object.Instantiate((GameObject)Load(childPath, typeof(GameObject)), prefab.transform);
                        child.name = Path.GetFileName(key);
                        children[key] = child;
                        foreach (Transform inner in child.transform) children[key + "/" + inner.name] = inner.gameObject;
                        if (entry is JsonObject fields)
                            Fill(fields, child, child.GetComponents<MonoBehaviour>());
                    }
                nested = children;
                Fill(node, prefab, filled);
            }
            finally { nested = outer; }
        }

        private static void Fill(JsonNode node, GameObject go, Component[] parts)
        {
            var blanks = parts.SelectMany(c => Object.AllFields(c.GetType()).Where(JsonUtility.IsSerialized).Select(f => (c, f, f.GetValue(c)))).ToList();
            foreach (Component part in parts) JsonUtility.FromJsonOverwrite(node.ToJsonString(), part);
            Place(node, go);
            foreach (var (owner, field, blank) in blanks)
                if (!ReferenceEquals(field.GetValue(owner), blank))
                    foreach (object item in blank as Array ?? new[] { blank })
                        if ((item as GameObject ?? (item as Component)?.gameObject) is GameObject child && child.transform.parent == go.transform)
                            child.DestroyNow();
        }

        private static void Place(JsonNode node, GameObject go)
        {
            if (node?["m_Tag"] != null) go.tag = node["m_Tag"].GetValue<string>();
            if (node?["m_LocalPosition"] != null) go.transform.localPosition = JsonUtility.FromJson<Vector3>(node["m_LocalPosition"].ToJsonString());
        }

        // An asset file may name its class in "m_Script", as Unity's asset files do; needed where the asked type is a base.
        private static Type ScriptType(string json, Type asked)
        {
            string script = json == null ? null : JsonNode.Parse(json)?["m_Script"]?.GetValue<string>();
            if (script == null) return asked;
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types).FirstOrDefault(t => t.Name == script && !t.IsNested && asked.IsAssignableFrom(t)) ?? asked;
        }
    }

    /// <summary>Blank stand-ins for prefabs and art that are not here.</summary>
    public static class Placeholders
    {
        /// <summary>A prefab template (outside the scene) holding a component of the type, whose serialized
        /// references to engine objects point at blank objects of their declared types.</summary>
        public static GameObject Prefab(string name, Type componentType)
        {
            var go = new GameObject(name, true);
            if (componentType != null && IsUi(componentType)) go.AddComponent(typeof(RectTransform));
            if (componentType != null) Fill(go.AddComponent(componentType), 0);
            // The prefab as the editor saved it: each behaviour's OnValidate has run once.
            foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
                for (Type t = b.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod("OnValidate", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    if (m == null) continue;
                    try { m.Invoke(b, null); } catch (TargetInvocationException) { }
                    break;
                }
            // What OnValidate found missing on the object itself stays a blank of its type.
            if (componentType != null) Fill(go.GetComponent(componentType), 0);
            return go;
        }

        // A component that holds UI pieces sits on a RectTransform.
        private static bool IsUi(Type type) => Object.AllFields(type).Any(f =>
        {
            Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.IsGenericType ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
            return t.Namespace == "UnityEngine.UI" || t == typeof(Canvas) || t == typeof(CanvasGroup) || t == typeof(RectTransform);
        });

        internal static void Fill(object target, int depth)
        {
            foreach (FieldInfo f in Object.AllFields(target.GetType()))
            {
                if (!JsonUtility.IsSerialized(f) || f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                if (f.GetValue(target) is Object existing && existing) continue;
                if (!typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    // Serialized lists, arrays and plain classes are never null after loading (lists at any depth).
                    if (f.GetValue(target) == null && (depth <= 2 || f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                        f.SetValue(target, Plain(f.FieldType, target as Component, f.Name, depth));
                    continue;
                }
                object blank = Blank(f.FieldType, target as Component, f.Name, depth);
                if (blank != null) f.SetValue(target, blank);
            }
        }

        // A list of UI objects holds one blank, so a screen's buttons exist.
        private static object Plain(Type type, Component owner, string name, int depth)
        {
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                object item = owner != null && owner.transform is RectTransform && element.Namespace == "UnityEngine.UI" ? Blank(element, owner, name, depth) : null;
                IList list = type.IsArray ? Array.CreateInstance(element, item != null ? 1 : 0) : (IList)Activator.CreateInstance(type);
                if (item != null) { if (type.IsArray) list[0] = item; else list.Add(item); }
                return list;
            }
            if (type.IsValueType || type.IsAbstract || type.IsGenericType || type == typeof(string) || !type.IsSerializable || type.GetConstructor(Type.EmptyTypes) == null) return null;
            object plain = Activator.CreateInstance(type);
            Fill(plain, depth + 1);
            return plain;
        }

        private static object Blank(Type type, Component owner, string name, int depth)
        {
            if (depth > 2 || type.IsAbstract && type != typeof(Component)) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (owner == null || type == typeof(Transform) && depth > 0) return null;
                // A UI object's canvas, group and raycaster sit on the object itself.
                if (owner.transform is RectTransform && (type == typeof(Canvas) || type == typeof(CanvasGroup) || type.Name == "GraphicRaycaster"))
                    return owner.GetComponent(type) ?? owner.gameObject.AddComponent(type);
                var child = new GameObject(name.StartsWith("m_") ? name.Substring(2) : name.TrimStart('_'), owner.gameObject.isTemplate);
                if (owner.transform is RectTransform && type != typeof(Transform) && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && (type.Namespace == "UnityEngine.UI" || IsUi(type)))) child.AddComponent(typeof(RectTransform));
                child.transform.SetParentRaw(owner.transform);
                if (type == typeof(GameObject)) return child;
                if (type == typeof(Transform)) return child.transform;
                if (type == typeof(Component)) return child.transform;
                Component c = child.GetComponent(type) ?? child.AddComponent(type);
                // A blank button carries its image, as the editor's button does.
                if (c is UI.Button) child.AddComponent(typeof(UI.Image));
                Fill(c, depth + 1);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            if (typeof(Object).IsAssignableFrom(type)) return Activator.CreateInstance(type, true);
            return null;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonNode> values;
        private static string loadedFrom;
        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, JsonNode> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, JsonNode>();
                    if (File.Exists(FilePath))
                        foreach (var p in JsonNode.Parse(File.ReadAllText(FilePath)).AsObject()) values[p.Key] = p.Value?.DeepClone();
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out JsonNode v) && v is JsonValue j && j.TryGetValue(out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out JsonNode v) && v is JsonValue j && j.TryGetValue(out float f) ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out JsonNode v) && v is JsonValue j && j.TryGetValue(out string s) ? s : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = JsonValue.Create(value); Save(); }
        public static void SetFloat(string key, float value) { Values[key] = JsonValue.Create(value); Save(); }
        public static void SetString(string key, string value) { Values[key] = JsonValue.Create(value); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var obj = new JsonObject();
            foreach (var p in Values) obj[p.Key] = p.Value?.DeepClone();
            File.WriteAllText(FilePath, obj.ToJsonString());
        }
    }

    /// <summary>Unity's JSON rules: public and [SerializeField] fields (no properties, no dictionaries),
    /// [Serializable] classes and structs, arrays and lists, enums as numbers.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return Write(obj, 0).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + "'.");
            object target = type.IsValueType ? Activator.CreateInstance(type) : Activator.CreateInstance(type, true);
            return ReadInto(JsonNode.Parse(json), target);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json)) ReadInto(JsonNode.Parse(json), objectToOverwrite);
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && !f.Name.Contains("k__BackingField") &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        private static IEnumerable<FieldInfo> Fields(Type t) => Object.AllFields(t).Where(f => IsSerialized(f) && f.DeclaringType.Assembly != typeof(Object).Assembly || t.Assembly == typeof(Object).Assembly && IsSerialized(f));

        private static JsonNode Write(object value, int depth)
        {
            if (value == null || depth > 10) return null;
            Type t = value.GetType();
            if (value is string s) return JsonValue.Create(s);
            if (value is bool b) return JsonValue.Create(b);
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(value));
            if (t.IsPrimitive || value is decimal) return JsonValue.Create(Convert.ToDouble(value));
            if (value is Object o && depth > 0) return new JsonObject { ["instanceID"] = o.GetInstanceID() };
            if (value is IList list)
            {
                var arr = new JsonArray();
                foreach (object item in list) arr.Add(Write(item, depth + 1));
                return arr;
            }
            var obj = new JsonObject();
            foreach (FieldInfo f in Fields(t)) obj[f.Name] = Write(f.GetValue(value), depth + 1);
            return obj;
        }

        private static object ReadInto(JsonNode node, object target)
        {
            if (node is not JsonObject obj) return target;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (!obj.TryGetPropertyValue(f.Name, out JsonNode v)) continue;
                // A reference is a path; null is none (a prefab's empty slot).
                if (typeof(Object).IsAssignableFrom(f.FieldType) && v != null && v.GetValueKind() != JsonValueKind.String) continue;
                f.SetValue(target, Read(v, f.FieldType, f.GetValue(target)));
            }
            return target;
        }

        private static object Read(JsonNode v, Type type, object existing)
        {
            if (v == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type == typeof(string)) return v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : v.ToJsonString();
            if (type == typeof(bool)) return v.GetValueKind() == JsonValueKind.True || v.GetValueKind() == JsonValueKind.Number && v.GetValue<double>() != 0;
            if (type.IsEnum) return v.GetValueKind() == JsonValueKind.String ? Enum.Parse(type, v.GetValue<string>()) : Enum.ToObject(type, (long)v.GetValue<double>());
            if (type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(v.GetValue<double>(), type);
            if (type.IsArray)
            {
                Type e = type.GetElementType();
                var items = v.AsArray().Select(i => Read(i, e, null)).ToList();
                Array arr = Array.CreateInstance(e, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode i in v.AsArray()) list.Add(Read(i, e, null));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type)) return v.GetValueKind() == JsonValueKind.String ? Resources.Load(v.GetValue<string>(), type) : existing;
            // Like the engine, a class without a parameterless constructor is made without one.
            object target = existing ?? (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
            return ReadInto(v, target);
        }
    }
}
