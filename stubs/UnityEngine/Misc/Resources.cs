// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: Resources (read from the host's
// registry StandIn.Assets), AsyncOperation, ResourceRequest and TextAsset.
using System;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => StandIn.Assets.Get<T>(path);

        public static Object Load(string path) => StandIn.Assets.Get<Object>(path);

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset = StandIn.Assets.Get<Object>(path);
            if (asset == null || systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(asset)) return asset;
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
                return go.GetComponent(systemTypeInstance);
            return null;
        }

        // The registry is in memory, so the request is done at once.
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            var request = new ResourceRequest { asset = Load<T>(path) };
            request.Complete();
            return request;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> _completed;

        public bool isDone { get; private set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;

        // Like Unity, a handler added once the operation is done is called at once.
        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value?.Invoke(this); else _completed += value; }
            remove { _completed -= value; }
        }

        internal void Complete()
        {
            isDone = true;
            progress = 1f;
            var handlers = _completed;
            _completed = null;
            handlers?.Invoke(this);
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class TextAsset : Object
    {
        readonly string _text;

        public TextAsset() : this("") { }
        public TextAsset(string text) { _text = text ?? ""; }

        public string text => _text;
        public byte[] bytes => Encoding.UTF8.GetBytes(_text);
        public override string ToString() => _text;
    }
}
