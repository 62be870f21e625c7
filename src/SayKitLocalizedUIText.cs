/*
 * Puts the string SayKit.Get returns for stringCode into the sibling UI Text on Awake and on every
 * enable, keeping the best-fit settings read once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class SayKitLocalizedUIText : MonoBehaviour
{
    public string stringCode;
    private bool useBestFit = false;
    private int bestFitMax = 0;

    private Text text;

    private void Awake()
    {
        this.text = this.GetComponent<Text>();
        this.useBestFit = this.text.resizeTextForBestFit;
        this.bestFitMax = this.text.resizeTextMaxSize;
        this.Localize();
    }
    private void Localize()
    {
        this.text.text = SayKit.Get(this.stringCode);
        // Skipped when best fit was off at Awake; otherwise best fit is switched off and on again
        // and its max size reset to the Awake value.
        if (this.useBestFit)
        {
            this.text.resizeTextForBestFit = false;
            this.text.resizeTextForBestFit = true;
            this.text.resizeTextMaxSize = this.bestFitMax;
        }
    }

    public void SetText(string textString)
    {
        // The argument becomes the lookup key, so Localize replaces the direct assignment below
        // with SayKit.Get(textString).
        this.stringCode = textString;
        this.GetComponent<Text>().text = textString;
        this.Localize();
    }

    private void Start()
    {
    }
    private void OnEnable()
    {
        this.Localize();
    }
    private void Update()
    {
    }

    /// <summary>
    /// Returns tdefault when SayKit has no entry for key.
    /// </summary>
    public static string SafeGetText(string key, string tdefault)
    {
        if (SayKit.HasKey(key))
        {
            return SayKit.Get(key);
        }
        else
        {
            return tdefault;
        }
    }
}
