/*
 * Builds one DOTween sequence that moves the anchored position to moveTo over time, waits
 * delayBetween, then moves to moveTo2 over time2, with each step eased. Autoplay first places the
 * object at moveFrom.
 */
using DG.Tweening;
using UnityEngine;

public class UIMoveBlik : UIElement
{
	public Vector2 moveTo;
	public Vector2 moveTo2;
	public float time2;
	public Vector2 moveFrom;
	public float delayBetween;

	public override Tween CreateAnimation() {
		RectTransform target = GetComponent<RectTransform>();
		if(autoplay) {
			target.anchoredPosition = moveFrom;
		}
		Tween s = target.DOAnchorPos(moveTo, time, false).SetEase(easing);
		Tween s2 = target.DOAnchorPos(moveTo2, time2, false).SetEase(easing);

		Tween t = DOTween.Sequence().Append(s).AppendInterval(delayBetween).Append(s2);
		return t;
	}
}
