using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIFader : MonoBehaviour
{
    [SerializeField]
    private Image img;

    [System.NonSerialized]
    public float alpha;

    [System.NonSerialized]
    public float fadeDamp;

    [System.NonSerialized]
    public Color fadeColor;

    [System.NonSerialized]
    private bool isFadeIn;

    [System.NonSerialized]
    public bool start;
    public static UIFader Instance;
    
    #region MonoBehaviour Functions
    /// <summary>
    /// MonoBehaviour function Awake.
    /// </summary>
    private void Awake () {
		// The first instance to wake keeps Instance; later faders never replace it.
		if (Instance == null) Instance = this;
        // The fader starts hidden (once: its OnEnable must not undo a fade that shows it).
        gameObject.SetActive(false);
	}

	/// <summary>
	/// MonoBehaviour function OnEnable.
	/// </summary>
	private void OnEnable () {
    }

	/// <summary>
	/// MonoBehaviour function OnDisable.
	/// </summary>
	private void OnDisable () {
    }

    private void OnLevelFinishedLoading(Scene scene, Scene nextScene)
    {
        Begin();
    }

    public void Begin()
    {
        // A new scene starts covered in black and fades in over about a second.
        alpha = 1;
        fadeDamp = 1;
        fadeColor = Color.black;
        FadeIn();
    }

    /// <summary>
    /// Covers the screen with color in the first half of time, calls onDone once covered, then
    /// uncovers it in the second half. Unscaled time, so it also runs while paused.
    /// </summary>
    public void Fade(Color color, float time, Action onDone)
    {
        isFadeIn = false;
        gameObject.SetActive(true);
        img.enabled = true;
        SetImageColor(new Color(color.r, color.g, color.b, 0f));
        DOTween.Sequence()
            .Append(img.DOFade(1f, time / 2f))
            .AppendCallback(() =>
            {
                if (onDone != null) onDone();
            })
            .Append(img.DOFade(0f, time / 2f))
            .OnComplete(() => img.enabled = false)
            .SetUpdate(true);
    }

    public void FadeIn() 
    {
        SetImageColor(Color.black);
        isFadeIn = true;
        gameObject.SetActive(true);
        img.enabled = true;
    }

    /// <summary>
    /// MonoBehaviour function Update.
    /// </summary>
    private void Update () {
        if (isFadeIn)
        {
            // Unscaled time keeps the fade running while timeScale is 0. If fadeDamp is 0, alpha
            // never falls and the fade never ends.
            alpha -= fadeDamp * Time.unscaledDeltaTime;
            // SmoothStep at 0.5 gives the midpoint, so opacity closes half the gap each frame; for
            // example, 1 toward 0.9 gives 0.95.
            fadeColor.a = Mathf.SmoothStep(fadeColor.a, alpha, 0.5f);
            SetImageColor(fadeColor);
            if (fadeColor.a < 0.1f)
            {
                // Alpha is reset to 1 so the next FadeIn starts from fully opaque.
                alpha = 1;
                fadeColor = Color.black;
                SetImageColor(fadeColor);
                isFadeIn = false;
                img.enabled = false;
            }
        }
    }
    #endregion

    public void SetImageColor(Color color)
    {
        img.color = color;
    }
}
