// Stand-in for TextMeshPro (TMPro), written from this game's calls: TMP_Text (text, fontSize, preferredWidth),
// TextMeshProUGUI (UI text) and TextMeshPro (3D text). They hold their text; nothing is drawn.
using System;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        string _text = "";

        public virtual string text { get => _text; set => _text = value ?? ""; }
        public float fontSize = 36f;

        // A plain estimate: the longest line's characters at half the font size each.
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in _text.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.5f;
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
