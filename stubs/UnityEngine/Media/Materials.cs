// Stand-in for UnityEngine (Unity's engine API), written from this game's calls: Material (properties by name,
// keywords, main texture and offset), MaterialPropertyBlock, Shader, Texture, Sprite, Mesh (a settable bounds), and
// Gradient with its keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> _found = new Dictionary<string, Shader>();

        /// <summary>
        /// Emptying the cache on an engine reset means a later Find of the same name makes a new
        /// Shader object.
        /// </summary>
        static Shader() { StandIn.Engine.Resetting += () => _found.Clear(); }

        // Every shader name is known: the first Find of a name makes its shader.
        public static Shader Find(string name)
        {
            // Unity's Find returns null for a shader it cannot find; this one never returns null.
            if (!_found.TryGetValue(name, out Shader shader)) _found[name] = shader = new Shader { name = name };
            return shader;
        }
    }

    // A dictionary of named properties. color is "_Color" (white until set), mainTexture "_MainTex", and
    // mainTextureOffset the z and w of "_MainTex_ST" (scale x, y, offset x, y).
    public class Material : Object
    {
        public Shader shader;
        Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();
        Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        HashSet<string> _keywords = new HashSet<string>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _vectors = new Dictionary<string, Vector4>(source._vectors);
            _textures = new Dictionary<string, Texture>(source._textures);
            _keywords = new HashSet<string>(source._keywords);
        }

        public Color color
        {
            get => _vectors.TryGetValue("_Color", out Vector4 v) ? (Color)v : Color.white;
            set => SetColor("_Color", value);
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }

        public Vector2 mainTextureOffset
        {
            get { Vector4 st = MainST(); return new Vector2(st.z, st.w); }
            set { Vector4 st = MainST(); _vectors["_MainTex_ST"] = new Vector4(st.x, st.y, value.x, value.y); }
        }

        Vector4 MainST() => _vectors.TryGetValue("_MainTex_ST", out Vector4 st) ? st : new Vector4(1f, 1f, 0f, 0f);

        public void SetFloat(string name, float value) => _vectors[name] = new Vector4(value, 0f, 0f, 0f);
        public float GetFloat(string name) => _vectors.TryGetValue(name, out Vector4 v) ? v.x : 0f;
        public void SetColor(string name, Color value) => _vectors[name] = value;
        public Color GetColor(string name) => _vectors.TryGetValue(name, out Vector4 v) ? (Color)v : default;
        public void SetVector(string name, Vector4 value) => _vectors[name] = value;
        public Vector4 GetVector(string name) => _vectors.TryGetValue(name, out Vector4 v) ? v : default;
        public void SetTexture(string name, Texture value) => _textures[name] = value;
        public Texture GetTexture(string name) => _textures.TryGetValue(name, out Texture t) ? t : null;

        public void EnableKeyword(string keyword) => _keywords.Add(keyword);
        public void DisableKeyword(string keyword) => _keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => _keywords.Contains(keyword);
    }

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, Vector4> _vectors = new Dictionary<string, Vector4>();

        public void SetVector(string name, Vector4 value) => _vectors[name] = value;
        public Vector4 GetVector(string name) => _vectors.TryGetValue(name, out Vector4 v) ? v : default;
        public void SetFloat(string name, float value) => _vectors[name] = new Vector4(value, 0f, 0f, 0f);
        public float GetFloat(string name) => GetVector(name).x;
    }

    public class Texture : Object
    {
    }

    public sealed class Sprite : Object
    {
    }

    // No vertices: a mesh is its bounds, a unit cube until set.
    public sealed class Mesh : Object
    {
        /// <summary>
        /// An empty Unity mesh has zero-size bounds at the origin. Here it starts as a unit cube.
        /// </summary>
        public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
    }

    [Serializable]
    public struct GradientColorKey
    {
        public Color color;
        public float time;

        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    [Serializable]
    public struct GradientAlphaKey
    {
        public float alpha;
        public float time;

        public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
    }

    // Evaluate blends linearly between the keys around t (colour and alpha apart); white and opaque until keys are set.
    [Serializable]
    public class Gradient
    {
        GradientColorKey[] _colorKeys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
        GradientAlphaKey[] _alphaKeys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

        public GradientColorKey[] colorKeys
        {
            get => (GradientColorKey[])_colorKeys.Clone();
            set => _colorKeys = value == null || value.Length == 0 ? new[] { new GradientColorKey(Color.white, 0f) } : Sorted(value, k => k.time);
        }

        public GradientAlphaKey[] alphaKeys
        {
            get => (GradientAlphaKey[])_alphaKeys.Clone();
            set => _alphaKeys = value == null || value.Length == 0 ? new[] { new GradientAlphaKey(1f, 0f) } : Sorted(value, k => k.time);
        }

        public Color Evaluate(float time)
        {
            Color c = Sample(_colorKeys, k => k.time, k => (Vector4)k.color, time);
            float a = Sample(_alphaKeys, k => k.time, k => new Vector4(k.alpha, 0f, 0f, 0f), time).x;
            return new Color(c.r, c.g, c.b, a);
        }

        static T[] Sorted<T>(T[] keys, Func<T, float> timeOf)
        {
            var copy = (T[])keys.Clone();
            Array.Sort(copy, (a, b) => timeOf(a).CompareTo(timeOf(b)));
            return copy;
        }

        static Vector4 Sample<T>(T[] keys, Func<T, float> timeOf, Func<T, Vector4> valueOf, float t)
        {
            if (t <= timeOf(keys[0])) return valueOf(keys[0]);
            for (int i = 1; i < keys.Length; i++)
            {
                float t1 = timeOf(keys[i]);
                if (t > t1) continue;
                float t0 = timeOf(keys[i - 1]);
                float f = t1 > t0 ? (t - t0) / (t1 - t0) : 1f;
                return Vector4.Lerp(valueOf(keys[i - 1]), valueOf(keys[i]), f);
            }
            return valueOf(keys[keys.Length - 1]);
        }
    }
}
