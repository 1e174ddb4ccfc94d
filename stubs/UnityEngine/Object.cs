// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and ScriptableObject: a plain object
// tree with Unity's life cycle (Awake/OnEnable/Start/OnDisable/OnDestroy), destroy at end of frame,
// "== null" after destroy, and Instantiate that clones a whole tree and remaps references into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int nextId;
        private readonly int instanceId = ++nextId;
        internal bool isDestroyed;
        private string objectName = "";

        public virtual string name { get => objectName; set => objectName = value ?? ""; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => instanceId;
        public override string ToString() => $"{name} ({GetType().Name})";
        public override int GetHashCode() => instanceId;
        public override bool Equals(object other) => ReferenceEquals(this, other) || other == null && isDestroyed;

        private static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.isDestroyed;
        public static implicit operator bool(Object o) => IsAlive(o);
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(b, null)) return !IsAlive(a);
            if (ReferenceEquals(a, null)) return !IsAlive(b);
            return false;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (!IsAlive(obj)) return;
            EngineLoop.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        // As the engine, an asset (a prefab, or what Resources loaded) is destroyed only when allowed.
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (!allowDestroyingAssets && IsAlive(obj) && ((obj as GameObject ?? (obj as Component)?.gameObject)?.isTemplate == true || Resources.IsAsset(obj)))
                Debug.LogError("Destroying assets is not permitted to avoid data loss.\nIf you really want to remove an asset use DestroyImmediate (theObject, true);");
            else if (IsAlive(obj)) obj.DestroyNow();
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        internal virtual void DestroyNow() { isDestroyed = true; }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Clone(original, parent, worldPositionStays, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Clone(original, null, false, (position, rotation));
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T copy = (T)Clone(original, parent, false, null);
            Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
        public static Object Instantiate(Object original) => Clone(original, null, false, null);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null);

        private static Object Clone(Object original, Transform parent, bool worldPositionStays, (Vector3, Quaternion)? place)
        {
            if (!IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                var map = new Dictionary<object, object>();
                Object copy = (Object)CloneData(original, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject clone = source.CloneTree(parent, worldPositionStays, place, out var objectMap);
            clone.name = source.name + "(Clone)";
            clone.ActivateTree();
            return original is GameObject ? clone : (Object)objectMap[original];
        }

        // Shallow member-wise copy of a non-scene object (ScriptableObject, asset) with its own id.
        internal static object CloneData(Object original, Dictionary<object, object> map)
        {
            var copy = (Object)FormatterServicesShim.CreateUninitialized(original.GetType());
            map[original] = copy;
            // Arrays, lists and other reference fields end up shared with the original here. Unity
            // instead copies a ScriptableObject's serialized data into the clone.
            foreach (FieldInfo f in AllFields(original.GetType()))
                if (f.Name != nameof(instanceId)) f.SetValue(copy, f.GetValue(original));
            typeof(Object).GetField(nameof(instanceId), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(copy, ++nextId);
            return copy;
        }

        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly || t != typeof(Object)) yield return f;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType<T>(false);
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object =>
            FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type, false).FirstOrDefault();
        public static Object[] FindObjectsOfType(Type type) => FindObjectsOfType(type, false);
        private static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.SceneObjects)
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.isDestroyed && (includeInactive || !(c is Behaviour b) || b.enabled)) found.Add(c);
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// Only four of Unity's values are declared here. Unity also defines single flags such as
    /// HideInInspector and NotEditable, and DontSave and HideAndDontSave are combinations of those
    /// flags.
    /// </summary>
    public enum HideFlags { None = 0, HideInHierarchy = 1, DontSave = 52, HideAndDontSave = 61 }

    internal static class FormatterServicesShim
    {
        public static object CreateUninitialized(Type t) => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool activeSelfValue = true;
        internal bool isTemplate;           // a prefab asset: not in the scene, gets no messages
        internal bool dontDestroyOnLoad;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool template)
        {
            this.name = name;
            isTemplate = template;
            AddComponentInternal(typeof(Transform), false);
            if (!template) EngineLoop.Register(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => !isDestroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool isStatic { get; set; }
        /// <summary>
        /// This stub always gives the active scene. Unity gives the scene the object belongs to,
        /// which differs once several scenes are loaded.
        /// </summary>
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();
        internal bool InScene => !isTemplate && !isDestroyed;
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            if (!value) { activeSelfValue = false; if (was) DeactivateTree(); }
            else { activeSelfValue = true; if (activeInHierarchy) ActivateTree(); }
        }

        // Awake (once) and OnEnable for every enabled behaviour that has just become active.
        internal void ActivateTree()
        {
            if (!InScene || !activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !c.isDestroyed) b.OnBecameActive();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.ActivateTree();
        }

        internal void DeactivateTree()
        {
            if (!InScene) return;
            foreach (Component c in components.ToArray())
                if (c is Behaviour b && !c.isDestroyed) b.OnBecameInactive();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.DeactivateTree();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type) => AddComponentInternal(type, true);

        private Component AddComponentInternal(Type type, bool notify)
        {
            if (type == typeof(RectTransform) && components.Count > 0) return RectTransform.Replace(this);
            var c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            components.Add(c);
            if (type.GetCustomAttributes(typeof(RequireComponent), true) is RequireComponent[] requires)
                foreach (RequireComponent r in requires)
                    foreach (Type t in new[] { r.m_Type0, r.m_Type1 })
                        if (t != null && GetComponent(t) == null) AddComponentInternal(t, notify);
            if (notify && c is Behaviour b && InScene && activeInHierarchy) b.OnBecameActive();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.isDestroyed && type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => !c.isDestroyed && c.GetType().Name == type);
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() => components.Where(c => !c.isDestroyed && c is T).Cast<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public Component GetComponentInChildren(Type type) => GetComponentsInChildren(type, false).FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            return found.ToArray();
        }
        private void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy && !isTemplate) return;
            found.AddRange(components.Where(c => !c.isDestroyed && type.IsInstanceOfType(c)));
            foreach (Transform child in transform.children)
                if (includeInactive || child.gameObject.activeSelf) child.gameObject.CollectInChildren(type, includeInactive, found);
        }
        public T GetComponentInParent<T>() => GetComponentsInParent<T>().FirstOrDefault();
        public T GetComponentInParent<T>(bool includeInactive) => GetComponentsInParent<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var found = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy || t.gameObject.isTemplate) found.AddRange(t.gameObject.GetComponents<T>());
            return found.ToArray();
        }

        /// <summary>
        /// A name containing '/' is compared whole against object names here. Unity reads it as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => EngineLoop.SceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        /// <summary>
        /// A tag that was never defined simply finds nothing here, while Unity throws a
        /// UnityException for it.
        /// </summary>
        public static GameObject FindWithTag(string tag) => EngineLoop.SceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineLoop.SceneObjects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour m && !c.isDestroyed) received |= m.ReceiveMessage(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }
        /// <summary>
        /// The options argument is passed down but never acted on, and it defaults to
        /// DontRequireReceiver. Unity defaults to RequireReceiver and then logs an error when
        /// nothing in the tree receives the message.
        /// </summary>
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.DontRequireReceiver)
        {
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.BroadcastMessage(methodName, value, options);
        }

        internal override void DestroyNow()
        {
            if (isDestroyed) return;
            if (InScene && activeInHierarchy) DeactivateTree();
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.Skip(1).ToArray()) c.DestroyNow();
            transform.SetParentRaw(null);
            transform.isDestroyed = true;
            base.DestroyNow();
            EngineLoop.Unregister(this);
        }

        internal void RemoveComponent(Component c) => components.Remove(c);

        // Copies the tree under this object; fields that point into the tree are pointed at the copies.
        internal GameObject CloneTree(Transform parent, bool worldPositionStays, (Vector3, Quaternion)? place, out Dictionary<object, object> map)
        {
            map = new Dictionary<object, object>();
            GameObject copy = CopyStructure(map, parent != null ? parent.gameObject.isTemplate : false);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (place.HasValue) { copy.transform.localPosition = place.Value.Item1; copy.transform.localRotation = place.Value.Item2; }
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            return copy;
        }

        private GameObject CopyStructure(Dictionary<object, object> map, bool template)
        {
            var copy = new GameObject(name, template) { tag = tag, layer = layer, activeSelfValue = activeSelfValue };
            if (transform is RectTransform rect) rect.CopyRectTo(copy);
            map[this] = copy;
            map[transform] = copy.transform;
            transform.CopyLocalTo(copy.transform);
            foreach (Component c in components.Skip(1))
            {
                if (c.isDestroyed) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.Attach(copy);
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.CopyStructure(map, template);
                childCopy.transform.SetParentRaw(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in AllFields(from.GetType()))
            {
                if (f.DeclaringType == typeof(Object) || f.DeclaringType == typeof(Component) || f.DeclaringType == typeof(Behaviour) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                f.SetValue(to, Remap(f.GetValue(from), map, 0));
            }
            if (from is Behaviour b) ((Behaviour)to).enabledValue = b.enabledValue;
        }

        // Object references into the copied tree go to their copies; serializable data is copied deeply.
        private static object Remap(object value, Dictionary<object, object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || value is string || t.IsEnum || depth > 8) return value;
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) list.Add(Remap(item, map, depth + 1));
                return list;
            }
            // Each copy gets its own dictionaries and sets (an Animator's parameters).
            if (value is IDictionary dictionary)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dictionary) copy[Remap(e.Key, map, depth + 1)] = Remap(e.Value, map, depth + 1);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(HashSet<>)) return Activator.CreateInstance(t, value);
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(value is Delegate) && !typeof(IEnumerable).IsAssignableFrom(t))
            {
                object copy = FormatterServicesShim.CreateUninitialized(t);
                foreach (FieldInfo f in AllFields(t)) f.SetValue(copy, Remap(f.GetValue(value), map, depth + 1));
                return copy;
            }
            return value;
        }
    }

    public class Component : Object
    {
        private GameObject owner;
        internal virtual void Attach(GameObject go) { owner = go; }

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner != null ? owner.name : base.name; set { if (owner != null) owner.name = value; else base.name = value; } }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string t) => owner.CompareTag(t);

        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => owner.TryGetComponent(out component);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => owner.GetComponents(results);
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => owner.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => owner.GetComponentsInChildren(includeInactive, results);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => owner.GetComponentsInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive) => owner.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => owner.SendMessage(methodName, value, options);

        internal override void DestroyNow()
        {
            if (isDestroyed) return;
            // Destroying a Transform destroys its whole GameObject in this stub. Unity refuses and
            // logs an error asking to destroy the GameObject instead.
            if (this is Transform) { owner.DestroyNow(); return; }
            if (this is Behaviour b) b.OnDestroyed();
            base.DestroyNow();
            owner.RemoveComponent(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        internal bool awoken, started, isEnabledNow;

        public bool enabled
        {
            get => enabledValue;
            set
            {
                if (enabledValue == value) return;
                enabledValue = value;
                if (gameObject == null || !gameObject.InScene || !gameObject.activeInHierarchy) return;
                if (value) OnBecameActive(); else if (isEnabledNow) { isEnabledNow = false; OnDisabledMessage(); }
            }
        }
        public bool isActiveAndEnabled => enabledValue && gameObject != null && gameObject.activeInHierarchy && !isDestroyed;

        internal void OnBecameActive()
        {
            if (!awoken) { awoken = true; OnAwakeMessage(); }
            if (enabledValue && !isEnabledNow && !isDestroyed && gameObject.activeInHierarchy) { isEnabledNow = true; OnEnabledMessage(); }
        }
        internal void OnBecameInactive()
        {
            if (isEnabledNow) { isEnabledNow = false; OnDisabledMessage(); }
            OnDeactivated();
        }
        internal void OnDestroyed()
        {
            if (isEnabledNow) { isEnabledNow = false; OnDisabledMessage(); }
            if (awoken) OnDestroyMessage();
        }
        internal virtual void OnAwakeMessage() { }
        internal virtual void OnEnabledMessage() { }
        internal virtual void OnDisabledMessage() { }
        internal virtual void OnDeactivated() { }
        internal virtual void OnDestroyMessage() { }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            MonoBehaviour.Invoke(so, "Awake");
            MonoBehaviour.Invoke(so, "OnEnable");
            return so;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// Only two required types are held here. Unity's attribute also has an overload that takes
        /// a third Type.
        /// </summary>
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
}
