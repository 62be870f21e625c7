// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: GameObject, its components,
// activation and messages.
using System;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool _inScene;
        string _tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            base.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Engine.AddToScene(this);
            foreach (var type in components) AddComponent(type);
        }

        // A bare object for Instantiate: no components, not in the scene yet.
        internal GameObject(GameObject source, bool _)
        {
            base.name = source.name;
            _activeSelf = source._activeSelf;
            layer = source.layer;
            _tag = source._tag;
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag, and null becomes "Untagged". Unity instead reports an
        /// error for a tag not defined in the project.
        /// </summary>
        public string tag { get => _tag; set => _tag = value ?? "Untagged"; }
        public bool CompareTag(string tag) => _tag == tag;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy
        {
            get
            {
                for (var t = _transform; t != null; t = t._parent)
                    if (!t._gameObject._activeSelf) return false;
                return true;
            }
        }
        public bool isStatic { get; set; }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool before = activeInHierarchy;
            _activeSelf = value;
            if (_inScene && before != activeInHierarchy) Engine.ActivationChanged(this, !before);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (var attr in type.GetCustomAttributes(true))
                if (attr.GetType().Name == "RequireComponent")
                    foreach (var f in attr.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                        if (f.FieldType == typeof(Type) && f.GetValue(attr) is Type req && !req.IsAbstract && !req.IsInterface
                            && typeof(Component).IsAssignableFrom(req) && GetComponent(req) == null)
                            AddComponent(req);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == _transform.GetType()) return _transform;
                var replacement = (Transform)Activator.CreateInstance(type, true);
                replacement._gameObject = this;
                _transform.MoveTo(replacement);
                _components[_components.IndexOf(_transform)] = replacement;
                _transform = replacement;
                return replacement;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            _components.Add(c);
            if (_inScene && activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in _components)
                if (!c._destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in _components)
                if (!c._destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (var c in InChildren(typeof(T), includeInactive)) return (T)(object)c;
            return default;
        }
        public Component GetComponentInChildren(Type type, bool includeInactive = false)
        {
            foreach (var c in InChildren(type, includeInactive)) return c;
            return null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var c in InChildren(typeof(T), includeInactive)) list.Add((T)(object)c);
            return list.ToArray();
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);

        internal IEnumerable<Component> InChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            foreach (var c in _components)
                if (!c._destroyed && type.IsInstanceOfType(c)) yield return c;
            foreach (var child in _transform._children.ToArray())
            {
                if (!includeInactive && !child._gameObject._activeSelf) continue;
                foreach (var c in child._gameObject.InChildren(type, includeInactive)) yield return c;
            }
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        /// <summary>
        /// includeInactive is ignored here and in GetComponentsInParent. Inactive parents are
        /// always searched, while Unity's default search skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (var t = _transform; t != null; t = t._parent)
            {
                var c = t._gameObject.GetComponent(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (var t = _transform; t != null; t = t._parent) list.AddRange(t._gameObject.GetComponents<T>());
            return list.ToArray();
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        /// <summary>
        /// The options are ignored. No error comes when no behaviour has the method, unlike Unity
        /// with SendMessageOptions.RequireReceiver.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            foreach (var c in _components.ToArray())
                if (c is MonoBehaviour mb && !mb._destroyed) Engine.Send(mb, methodName, value);
        }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var mb in GetComponentsInChildren<MonoBehaviour>(true)) Engine.Send(mb, methodName, value);
        }

        // ---- find ----
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (name.Contains('/') ? go.transform.Path().EndsWith(name.TrimStart('/')) : go.name == name) return go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined simply gives null in this stub, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in Engine.SceneObjects)
                if (go.activeInHierarchy && go._tag == tag) return go;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var go in Engine.SceneObjects)
                if (go.activeInHierarchy && go._tag == tag) list.Add(go);
            return list.ToArray();
        }
    }
}
