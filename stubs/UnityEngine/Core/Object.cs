// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: Object, with Instantiate,
// Destroy and the find calls. Instantiate clones a whole hierarchy; references inside the clone point into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using StandIn;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int _nextId;
        internal int _id = ++_nextId;
        internal bool _destroyed;
        string _name;

        public virtual string name { get => _name; set => _name = value; }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() => _id;
        public override int GetHashCode() => _id;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;
        public override string ToString() => $"{name} ({GetType().Name})";

        internal Object ShallowClone()
        {
            var clone = (Object)MemberwiseClone();
            clone._id = ++_nextId;
            clone._destroyed = false;
            return clone;
        }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o._destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);

        // ---- Instantiate ----
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Clone(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Clone(original, parent, false, position, rotation);
        public static Object Instantiate(Object original) => Clone(original, null, false, null, null);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent, false, null, null);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Clone(original, parent, instantiateInWorldSpace, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, false, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Clone(original, parent, false, position, rotation);

        static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceRoot == null)
            {
                var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
                var copy = original.ShallowClone();
                map[original] = copy;
                Cloner.FixFields(copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var cloneMap = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = Cloner.CloneHierarchy(sourceRoot, cloneMap);
            root.name = sourceRoot.name + "(Clone)";
            var t = root.transform;
            var src = sourceRoot.transform;
            if (parent != null)
            {
                if (worldStays)
                {
                    t.SetParentRaw(parent);
                    t.position = src.position; t.rotation = src.rotation;
                }
                else t.SetParentRaw(parent);
            }
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            Engine.AddToScene(root);
            return (Object)cloneMap[original];
        }

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }
        public static void DestroyImmediate(Object obj) => DestroyImmediate(obj, false);
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) Engine.MarkDontDestroy(go.transform.root.gameObject);
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var o in FindAll(typeof(T))) return (T)o;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var o in FindAll(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (var o in FindAll(type)) return o;
            return null;
        }
        public static Object[] FindObjectsOfType(Type type)
        {
            var list = new List<Object>();
            foreach (var o in FindAll(type)) list.Add(o);
            return list.ToArray();
        }

        static IEnumerable<Object> FindAll(Type type)
        {
            foreach (var go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (var c in go._components)
                    if (!c._destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }
    }

    // Copies a hierarchy with its components and points every reference into the copy where it named the original.
    static class Cloner
    {
        static readonly HashSet<Type> CoreTypes = new() { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject), typeof(ScriptableObject) };
        static readonly Dictionary<Type, FieldInfo[]> FieldCache = new();
        static readonly Dictionary<Type, bool> StructHasRefs = new();

        public static GameObject CloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            var created = new List<Component>();
            var root = CloneObject(source, null, map, created);
            foreach (var c in created) FixFields(c, map);
            return root;
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<object, object> map, List<Component> created)
        {
            var go = new GameObject(source, true);
            map[source] = go;
            foreach (var c in source._components)
            {
                if (c._destroyed) continue;
                var copy = (Component)c.ShallowClone();
                copy.ResetForClone(go);
                map[c] = copy;
                go._components.Add(copy);
                if (copy is Transform tr)
                {
                    go._transform = tr;
                    tr._children = new List<Transform>();
                    tr._parent = null;
                    if (parent != null) { tr._parent = parent; parent._children.Add(tr); }
                }
                created.Add(copy);
            }
            foreach (var child in source.transform._children)
                CloneObject(child.gameObject, go.transform, map, created);
            return go;
        }

        static FieldInfo[] Fields(Type type)
        {
            if (FieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (CoreTypes.Contains(t)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly || !f.FieldType.IsValueType) list.Add(f);
            }
            return FieldCache[type] = list.ToArray();
        }

        public static void FixFields(object target, Dictionary<object, object> map)
        {
            foreach (var f in Fields(target.GetType()))
            {
                var value = f.GetValue(target);
                var fixedValue = Fix(value, map);
                if (!ReferenceEquals(value, fixedValue) || (value != null && value.GetType().IsValueType))
                    f.SetValue(target, fixedValue);
            }
        }

        static bool IsOwnCode(Type t) => t.Assembly != typeof(object).Assembly && !t.Assembly.GetName().Name.StartsWith("System");

        static object Fix(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is Type || value is Delegate || value is MemberInfo) return value;
            if (value is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
            if (type.IsValueType)
            {
                if (!IsOwnCode(type) || !HasRefs(type)) return value;
                object boxed = value;
                foreach (var f in Fields(type)) f.SetValue(boxed, Fix(f.GetValue(boxed), map));
                return boxed;
            }
            if (map.TryGetValue(value, out var done)) return done;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                map[value] = copy;
                if (!type.GetElementType().IsPrimitive)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Fix(copy.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType)
            {
                var def = type.GetGenericTypeDefinition();
                if (def == typeof(List<>))
                {
                    var list = (IList)Activator.CreateInstance(type);
                    map[value] = list;
                    foreach (var item in (IList)value) list.Add(Fix(item, map));
                    return list;
                }
                // A dictionary subclass too (the game's serializable dictionaries keep one): its values may point into the clone.
                if (def == typeof(Dictionary<,>) || value is IDictionary && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    var dict = (IDictionary)Activator.CreateInstance(type);
                    map[value] = dict;
                    foreach (DictionaryEntry e in (IDictionary)value) dict[Fix(e.Key, map)] = Fix(e.Value, map);
                    return dict;
                }
                if (def == typeof(HashSet<>) || def == typeof(Queue<>) || def == typeof(Stack<>))
                {
                    var items = new List<object>();
                    foreach (var item in (IEnumerable)value) items.Add(Fix(item, map));
                    if (def == typeof(Stack<>)) items.Reverse();
                    var typed = Array.CreateInstance(type.GetGenericArguments()[0], items.Count);
                    for (int i = 0; i < items.Count; i++) typed.SetValue(items[i], i);
                    var coll = Activator.CreateInstance(type, typed);
                    map[value] = coll;
                    return coll;
                }
            }
            if (IsOwnCode(type) && !typeof(IEnumerator).IsAssignableFrom(type))
            {
                var copy = RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                foreach (var f in Fields(type)) f.SetValue(copy, Fix(f.GetValue(value), map));
                return copy;
            }
            return value;
        }

        static bool HasRefs(Type type)
        {
            if (StructHasRefs.TryGetValue(type, out var has)) return has;
            StructHasRefs[type] = false;
            has = false;
            foreach (var f in Fields(type))
            {
                var ft = f.FieldType;
                if (ft.IsPrimitive || ft.IsEnum) continue;
                if (!ft.IsValueType || HasRefs(ft)) { has = true; break; }
            }
            return StructHasRefs[type] = has;
        }
    }
}
