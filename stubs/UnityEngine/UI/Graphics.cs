// Stand-in for Unity UI (com.unity.ugui), written from this game's calls: Graphic (color, rectTransform),
// MaskableGraphic, Image (sprite, fillAmount) and Text (text, fontSize, best fit). They hold their state; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        Color _color = Color.white;

        public virtual Color color { get => _color; set => _color = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        Sprite _sprite;
        float _fillAmount = 1f;

        public Sprite sprite { get => _sprite; set => _sprite = value; }
        public float fillAmount { get => _fillAmount; set => _fillAmount = Mathf.Clamp01(value); }
    }

    public class Text : MaskableGraphic
    {
        string _text = "";

        public virtual string text { get => _text; set => _text = value ?? ""; }
        public int fontSize = 14;
        public bool resizeTextForBestFit;
        public int resizeTextMaxSize = 40;
    }
}
