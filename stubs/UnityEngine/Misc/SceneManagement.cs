// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: UnityEngine.SceneManagement
// (SceneManager, Scene, LoadSceneMode), with the host's scene list StandIn.Scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        // default(Scene) is "no scene": build index 0 is stored as 1 so that it can be told apart.
        readonly int _index;
        internal Scene(int buildIndex) { _index = buildIndex + 1; }

        public int buildIndex => _index - 1;
        public string name => StandIn.Scenes.NameOf(buildIndex);
        public bool isLoaded => IsValid() && SceneManager.IsLoaded(buildIndex);
        public bool IsValid() => _index > 0 && name != null;

        public static bool operator ==(Scene a, Scene b) => a._index == b._index;
        public static bool operator !=(Scene a, Scene b) => a._index != b._index;
        public override bool Equals(object other) => other is Scene s && s == this;
        public override int GetHashCode() => _index;
    }

    public static class SceneManager
    {
        static readonly List<int> _loaded = new List<int>();               // build indices, in load order
        static readonly List<(int index, LoadSceneMode mode, AsyncOperation op)> _pending = new List<(int, LoadSceneMode, AsyncOperation)>();
        static int _active = -1;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager()
        {
            StandIn.Engine.EndOfFrame += LoadPending;
            StandIn.Engine.Resetting += () => { _loaded.Clear(); _pending.Clear(); _active = -1; sceneLoaded = null; };
        }

        public static int sceneCount => _loaded.Count;
        public static Scene GetActiveScene() => _active < 0 ? default : new Scene(_active);
        internal static bool IsLoaded(int index) => _loaded.Contains(index);

        // The load happens at the end of the current frame, like Unity's.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Queue(StandIn.Scenes.IndexOf(sceneName), mode, null);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => Queue(sceneBuildIndex, mode, null);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            Queue(StandIn.Scenes.IndexOf(sceneName), mode, new AsyncOperation());
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) =>
            Queue(sceneBuildIndex, mode, new AsyncOperation());

        static AsyncOperation Queue(int index, LoadSceneMode mode, AsyncOperation op)
        {
            if (StandIn.Scenes.NameOf(index) == null)
            {
                Debug.LogError($"Scene with build index {index} couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            if (op != null) op.progress = 0.9f;   // Unity holds a load at 0.9 until it may activate
            _pending.Add((index, mode, op));
            return op;
        }

        static void LoadPending()
        {
            while (_pending.Count > 0)
            {
                var (index, mode, op) = _pending[0];
                if (op != null && !op.allowSceneActivation) return;   // waits, and holds the loads queued after it
                _pending.RemoveAt(0);

                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in StandIn.Engine.SceneObjects.ToList())
                        if (go != null && go.transform.parent == null && !StandIn.Engine.IsDontDestroyOnLoad(go))
                            Object.DestroyImmediate(go);
                    _loaded.Clear();
                    _active = index;
                }
                _loaded.Remove(index);
                _loaded.Add(index);
                if (_active < 0) _active = index;

                StandIn.Scenes.Build(index);
                op?.Complete();
                sceneLoaded?.Invoke(new Scene(index), mode);
            }
        }
    }
}

namespace StandIn
{
    // The scenes the host can load by name or build index (their order of registration).
    public static class Scenes
    {
        static readonly List<(string name, Action build)> _scenes = new List<(string, Action)>();

        // Registering a name again replaces its build and keeps its index.
        public static void Register(string name, Action build)
        {
            int i = IndexOf(name);
            if (i >= 0) _scenes[i] = (name, build); else _scenes.Add((name, build));
        }

        internal static int IndexOf(string name) => _scenes.FindIndex(s => s.name == name);
        internal static string NameOf(int index) => index >= 0 && index < _scenes.Count ? _scenes[index].name : null;
        internal static void Build(int index) => _scenes[index].build?.Invoke();
    }
}
