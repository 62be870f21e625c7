// Stand-in for UnityEngine (Unity's engine API, text rendering module), written from this game's calls: TextMesh
// (text, font, fontSize) and Font (its material). They hold their state; nothing is drawn.
namespace UnityEngine
{
    public sealed class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public int fontSize;
    }

    public sealed class Font : Object
    {
        Material _material;

        // A font always has a material: made on first use.
        public Material material
        {
            get => _material ??= new Material((Shader)null) { name = (name ?? "Font") + " Material" };
            set => _material = value;
        }
    }
}
