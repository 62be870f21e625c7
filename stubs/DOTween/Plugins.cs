// Stand-in for DOTween (DG.Tweening), written from this game's calls: the DG.Tweening.Plugins namespace, which the
// game imports without naming anything in it. It holds the value arithmetic the tweens use.
using UnityEngine;

namespace DG.Tweening.Plugins
{
    internal static class Values
    {
        internal static Vector2 Lerp(Vector2 a, Vector2 b, float k) => new Vector2(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k);
        internal static Vector3 Lerp(Vector3 a, Vector3 b, float k) =>
            new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
        internal static Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        internal static Color Lerp(Color a, Color b, float k) =>
            new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);
    }
}
