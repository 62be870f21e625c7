// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: Renderer (enabled, materials,
// bounds, shadows, property block), MeshRenderer, SkinnedMeshRenderer, SpriteRenderer, MeshFilter, TrailRenderer and
// UnityEngine.Rendering.ShadowCastingMode. They hold their state; nothing is drawn.
using System.Collections.Generic;
using StandIn;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool _enabled = true;
        Material[] _materials = new Material[0];
        bool[] _instanced = new bool[0];   // which slots hold this renderer's own copy
        Dictionary<string, Vector4> _block;
        ShadowCastingMode _shadowCastingMode = ShadowCastingMode.On;

        public bool enabled { get => _enabled; set => _enabled = value; }
        public ShadowCastingMode shadowCastingMode { get => _shadowCastingMode; set => _shadowCastingMode = value; }

        public Material sharedMaterial
        {
            get => _materials.Length > 0 ? _materials[0] : null;
            set => SetSlot0(value, false);
        }

        public Material[] sharedMaterials
        {
            get => (Material[])_materials.Clone();
            set
            {
                _materials = value == null ? new Material[0] : (Material[])value.Clone();
                _instanced = new bool[_materials.Length];
            }
        }

        // The renderer's own copy of its first material, made on first use; assigning one makes it the renderer's own.
        public Material material
        {
            get
            {
                if (_materials.Length == 0 || _materials[0] == null) return null;
                Instance(0);
                return _materials[0];
            }
            set => SetSlot0(value, true);
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < _materials.Length; i++) Instance(i);
                return (Material[])_materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                for (int i = 0; i < _instanced.Length; i++) _instanced[i] = true;
            }
        }

        void Instance(int i)
        {
            if (_instanced[i] || _materials[i] == null) return;
            Material copy = new Material(_materials[i]);
            copy.name = _materials[i].name + " (Instance)";
            _materials[i] = copy;
            _instanced[i] = true;
        }

        void SetSlot0(Material value, bool own)
        {
            if (_materials.Length == 0) { _materials = new Material[1]; _instanced = new bool[1]; }
            _materials[0] = value;
            _instanced[0] = own;
        }

        // The world-space box around the local bounds (the mesh's, or a unit cube).
        public Bounds bounds
        {
            get
            {
                Bounds local = LocalBounds();
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = local.center, e = local.extents;
                Bounds world = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    world.Encapsulate(m.MultiplyPoint3x4(c + corner));
                }
                return world;
            }
        }

        protected virtual Mesh BoundsMesh()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            return filter != null ? filter.sharedMesh : null;
        }

        Bounds LocalBounds()
        {
            Mesh mesh = BoundsMesh();
            return mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
        }

        // The block's values are copied in, and copied back out by GetPropertyBlock.
        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _block = properties == null ? null : new Dictionary<string, Vector4>(properties._vectors);
        }

        public void GetPropertyBlock(MaterialPropertyBlock dest)
        {
            dest._vectors.Clear();
            if (_block != null) foreach (var pair in _block) dest._vectors[pair.Key] = pair.Value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;

        protected override Mesh BoundsMesh() => sharedMesh;
    }

    public class SpriteRenderer : Renderer
    {
        /// <summary>
        /// The sprite takes no part in bounds here, which come from a MeshFilter or the unit cube.
        /// In Unity a SpriteRenderer's bounds come from its sprite.
        /// </summary>
        public Sprite sprite;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>
        /// Reading mesh returns the shared mesh itself. Unity first swaps in a copy, so changes
        /// made through it don't reach other filters sharing the original.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    // With autodestruct, a trail whose object has stood still for the trail's time (so every point has faded)
    // destroys its GameObject.
    public class TrailRenderer : Renderer
    {
        public float time = 5f;
        bool _autodestruct;

        static readonly List<TrailRenderer> _watched = new List<TrailRenderer>();
        Vector3 _lastPosition;
        float _stillSince;

        static TrailRenderer()
        {
            Engine.AfterLateUpdate += Watch;
            Engine.Resetting += () => _watched.Clear();
        }

        public bool autodestruct
        {
            get => _autodestruct;
            set
            {
                _autodestruct = value;
                if (value && !_watched.Contains(this))
                {
                    _lastPosition = transform.position;
                    _stillSince = Time.time;
                    _watched.Add(this);
                }
            }
        }

        static void Watch()
        {
            for (int i = _watched.Count - 1; i >= 0; i--)
            {
                TrailRenderer trail = _watched[i];
                if (trail == null || !trail._autodestruct) { _watched.RemoveAt(i); continue; }
                Vector3 p = trail.transform.position;
                if (p != trail._lastPosition) { trail._lastPosition = p; trail._stillSince = Time.time; }
                else if (Time.time - trail._stillSince >= trail.time)
                {
                    _watched.RemoveAt(i);
                    Object.Destroy(trail.gameObject);
                }
            }
        }
    }
}
