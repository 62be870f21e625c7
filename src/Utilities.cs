using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using System.Linq;

public class Utilities : MonoBehaviour
{
    /// <summary>
    /// Check if a certain event is assigned/hooked: warns when the event has no persistent listener
    /// </summary>
    /// <param name="ev">!Event</param>
    public static void CheckEvent(UnityEventBase ev, GameObject obj)
    {
        if (ev.GetPersistentEventCount() == 0)
        {
            Debug.LogWarning(obj.name + " has an event with nothing hooked to it", obj);
        }
    }

    /// <summary>
    /// Switches the layer for a GameObject and all its children
    /// </summary>
    /// <param name="go">Object to switch layers for</param>
    /// <param name="layerNumber">Layer index in tag manager</param>
    public static void SetLayer(GameObject go, int layerNumber)
    {
        foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = layerNumber;
        }
    }

    /// <summary>
    /// Switches the layer for a GameObject and all its children
    /// </summary>
    /// <param name="go">Object to switch layers for</param>
    /// <param name="layerName">Layer name in tag manager</param>
    public static void SetLayer(GameObject go, string layerName)
    {
        SetLayer(go, LayerMask.NameToLayer(layerName));
    }

    // load game prefab on top of canvases
    public static GameObject LoadGameObjectOnUI(GameObject prefab, Transform parent, Vector3 targetScale)
    {
        GameObject go = Instantiate(prefab, parent, false);
        go.transform.localScale = targetScale;
        return go;
    }

    // convert world pos to UI camera so the icon will be overlay
    public static Vector3 WorldToAnotherCameraWorld(Vector3 worldPos, string UICamLayer)
    {
        // The UI camera is the one whose culling mask draws UICamLayer.
        int layer = LayerMask.NameToLayer(UICamLayer);
        Camera uiCam = System.Array.Find(FindObjectsOfType<Camera>(), c => (c.cullingMask & (1 << layer)) != 0);
        return WorldToWorld(worldPos, Camera.main, uiCam);
    }

    //Get world position from camera and screen pos, you can use camera's ViewporttoWorldPoint instead
    public static Vector3 WorldToWorld(Vector3 worldPos, Camera camWorld, Camera camScreen)
    {
        return camScreen.ScreenToWorldPoint(camWorld.WorldToScreenPoint(worldPos));
    }

    public static Gradient LerpGradient(Gradient a, Gradient b, float t)
    {
        return Lerp(a, b, t, false, false);
    }

    public static Gradient LerpGradientNoAlpha(Gradient a, Gradient b, float t)
    {
        return Lerp(a, b, t, true, false);
    }

    public static Gradient LerpGradientNoColor(Gradient a, Gradient b, float t)
    {
        return Lerp(a, b, t, false, true);
    }

    /// <summary>
    /// Samples both gradients at every key time of either and blends the samples by t; noAlpha
    /// keeps a's alpha keys, noColor keeps a's colour keys.
    /// </summary>
    private static Gradient Lerp(Gradient a, Gradient b, float t, bool noAlpha, bool noColor)
    {
        var times = new List<float>();
        foreach (var key in a.colorKeys) times.Add(key.time);
        foreach (var key in b.colorKeys) times.Add(key.time);
        foreach (var key in a.alphaKeys) times.Add(key.time);
        foreach (var key in b.alphaKeys) times.Add(key.time);
        times = times.Distinct().OrderBy(x => x).Take(8).ToList();

        var colors = new GradientColorKey[times.Count];
        var alphas = new GradientAlphaKey[times.Count];
        for (int i = 0; i < times.Count; i++)
        {
            Color c = Color.Lerp(a.Evaluate(times[i]), b.Evaluate(times[i]), t);
            colors[i] = new GradientColorKey(c, times[i]);
            alphas[i] = new GradientAlphaKey(c.a, times[i]);
        }

        var gradient = new Gradient();
        gradient.colorKeys = noColor ? a.colorKeys : colors;
        gradient.alphaKeys = noAlpha ? a.alphaKeys : alphas;
        return gradient;
    }

    /// <summary>
    /// Returns a 50/50 chance 
    /// </summary>
    public static bool CoinFlip()
    {
        return Random.value < 0.5f;
    }

    /// <summary>
    /// Creates an empty object under the given parent
    /// </summary>
    /// <param name="name">Name of the empty GO</param>
    /// <param name="parent">Parent to use</param>
    /// <param name="inWorldSpace">True to put this in world space, false to stay in current space</param>
    /// <param name="layer">Layer to switch target object to</param>
    public static GameObject CreateEmptyObject(string name, Transform parent, bool inWorldSpace, string layer = "")
    {
        GameObject go = new GameObject(name);

        // The parent is set before the position so that localPosition is measured from the parent.
        if (parent) go.transform.parent = parent.transform;
        // World space puts the object at the scene origin; otherwise it sits on the parent's
        // origin.
        if (inWorldSpace) go.transform.position = Vector3.zero;
        else go.transform.localPosition = Vector3.zero;
        // An empty name keeps the default layer. A non-empty name must exist in the tag manager,
        // and layer must not be null, because .Length would throw.
        if (layer.Length > 0) go.layer = LayerMask.NameToLayer(layer);
        return go;
    }

    /// <summary>
    /// Instantiate an object without re-writing its select parameters losing the original prefab info
    /// </summary>
    /// <param name="prefab">GameObject to instantiate</param>
    /// <param name="layer">Layer to put this GO in. (Optional)</param>
    /// <returns>A fresh GO based off prefab (mimics NGUI's object. This allows you to stay in iEditor mode unlike Instantiate()</returns>
    public static GameObject CreateObject(GameObject prefab, string layer = "")
    {
        // Builds an empty object. Only the prefab's name, transform values and optional layer are
        // copied, never its components or children. The prefab must not be null.
        GameObject go = new GameObject();

        go.name = prefab.name;
        go.transform.position = prefab.transform.position;
        go.transform.rotation = prefab.transform.rotation;
        go.transform.localScale = prefab.transform.localScale;
        if (layer.Length > 0) go.layer = LayerMask.NameToLayer(layer);
        return go;
    }

    /// <summary>
    /// Instantiate an object without re-writing its select parameters losing the original prefab info
    /// </summary>
    /// <param name="prefab">GameObject to instantiate</param>
    /// <param name="inWorldSpace">True to put this in world space, false to stay in current space</param>
    /// <param name="layer">Layer to switch target object to</param>
    /// <returns>A fresh GO based off prefab (mimics NGUI's object. This allows you to stay in iEditor mode unlike Instantiate()</returns>
    public static GameObject CreateObject(GameObject prefab, Transform parent, bool inWorldSpace, string layer = "")
    {
        GameObject go = new GameObject();

        go.name = prefab.name;

        if (parent) go.transform.parent = parent.transform;
        if (inWorldSpace) go.transform.position = prefab.transform.position;
        else go.transform.localPosition = prefab.transform.position;
        // Rotation is always applied in world space, while the scale is applied as local scale,
        // whatever inWorldSpace is.
        go.transform.rotation = prefab.transform.rotation;
        go.transform.localScale = prefab.transform.localScale;
        if (layer.Length > 0) go.layer = LayerMask.NameToLayer(layer);
        return go;
    }

    /// <summary>
    /// Instantiate an object without re-writing its select parameters losing the original prefab info
    /// </summary>
    /// <param name="prefab">GameObject to instantiate</param>
    /// <param name="pos">The Position of the object</param>
    /// <param name="rotation">The rotation of the object</param>
    /// <param name="layer">Layer to put this GO in. (Optional)</param>
    /// <returns>A fresh GO based off prefab (mimics NGUI's object. This allows you to stay in iEditor mode unlike Instantiate()</returns>
    public static GameObject CreateObject(GameObject prefab, Vector3 pos, Quaternion rotation, string layer = "")
    {
        GameObject go = new GameObject();

        go.name = prefab.name;
        // pos and rotation are world-space values; only the scale comes from the prefab.
        go.transform.position = pos;
        go.transform.rotation = rotation;
        go.transform.localScale = prefab.transform.localScale;
        if (layer.Length > 0) go.layer = LayerMask.NameToLayer(layer);
        return go;
    }

    /// <summary>
    /// Draw a string in world space. It is always centered.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="worldPos"></param>
    /// <param name="colour"></param>
    public static void drawString(string text, Vector3 worldPos, Color? colour = null)
    {
    }

    public static int RandomRange(System.Random mt, int min, int max)
    {
        return mt.Next(min, max);
    }

    public static int[] Split(string str, char splitter = ',')
    {
        return str.Split(splitter).Select(int.Parse).ToArray();
    }

    public static float[] SplitFloat(string str, char splitter = ',')
    {
        return str.Split(splitter).Select(s => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
    }

    static Utilities()
    {
        romanNumerals = new List<string> { "I", "IV", "V", "IX", "X", "XL", "L", "XC", "C", "CD", "D", "CM", "M" };
        numerals = new List<int> { 1, 4, 5, 9, 10, 40, 50, 90, 100, 400, 500, 900, 1000 };
    }

    public static List<string> romanNumerals;
    public static List<int> numerals;

    public static string ToRomanNumeral(int number)
    {
        // Zero and negative numbers come back as plain digits.
        if (number <= 0)
            return number.ToString();
        // Numbers above 5000 also come back as plain digits.
        if (number > 5000)
            return number.ToString();

        string s = "";

        // Greedy conversion: each pass takes the largest table value not above the remainder.
        // numerals must be ascending and index-aligned with romanNumerals, and both lists must be
        // filled before the first call. With entries 1, 4, 5, 9 and 10, the number 14 takes 10 and
        // then 4.
        while (number > 0)
        {
            int index = numerals.FindLastIndex(x => x <= number);
            // If no entry fits, the loop stops and returns the symbols built so far.
            if (index < 0)
                break;
            s += romanNumerals[index];
            number -= numerals[index];
        }
        return s;
    }
    
}
