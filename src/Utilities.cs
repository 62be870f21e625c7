using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class Utilities : MonoBehaviour
{
    /// <summary>
    /// Check if a certain event is assigned/hooked. We cannot check onClick() directly so we invoke then undo the invocation
    /// </summary>
    /// <param name="ev">!Event</param>
    public static void CheckEvent(UnityEventBase ev, GameObject obj)
    {

    }

    /// <summary>
    /// Switches the layer for a GameObject and all its children
    /// </summary>
    /// <param name="go">Object to switch layers for</param>
    /// <param name="layerNumber">Layer index in tag manager</param>
    public static void SetLayer(GameObject go, int layerNumber)
    {

    }

    /// <summary>
    /// Switches the layer for a GameObject and all its children
    /// </summary>
    /// <param name="go">Object to switch layers for</param>
    /// <param name="layerName">Layer name in tag manager</param>
    public static void SetLayer(GameObject go, string layerName)
    {

    }

    // load game prefab on top of canvases
    public static GameObject LoadGameObjectOnUI(GameObject prefab, Transform parent, Vector3 targetScale)
    {
        return new GameObject();
    }

    // convert world pos to UI camera so the icon will be overlay
    public static Vector3 WorldToAnotherCameraWorld(Vector3 worldPos, string UICamLayer)
    {
        return new Vector3();
    }

    //Get world position from camera and screen pos, you can use camera's ViewporttoWorldPoint instead
    public static Vector3 WorldToWorld(Vector3 worldPos, Camera camWorld, Camera camScreen)
    {
        return new Vector3();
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

    private static Gradient Lerp(Gradient a, Gradient b, float t, bool noAlpha, bool noColor)
    {
        return new Gradient();
    }

    /// <summary>
    /// Returns a 50/50 chance 
    /// </summary>
    public static bool CoinFlip()
    {
        return false;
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

    public static int RandomRange(MersenneTwister.MTRandom mt, int min, int max)
    {
        return 0;
    }

    public static int[] Split(string str, char splitter = ',')
    {
        return null;
    }

    public static float[] SplitFloat(string str, char splitter = ',')
    {
        return null;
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
