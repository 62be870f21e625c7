/*
 * Fades the CanvasGroup's alpha to finalAlpha over time. It can take the alpha set in the editor
 * as the target, and when autoplaying it first sets the alpha to startingAlpha.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UIFadeAnim : UIElement
{
	public float startingAlpha;
	public float finalAlpha;
	public bool useCurrentlySetAsFinal;

	public override Tween CreateAnimation() {
		CanvasGroup component = GetComponent<CanvasGroup>();
		if(useCurrentlySetAsFinal) {
			finalAlpha = component.alpha;
		}
		if(autoplay) {
			component.alpha = startingAlpha;
		}
		Tween t = component.DOFade(finalAlpha, time);
		return SetEasing(t);
	}
}
