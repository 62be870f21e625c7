/*
 * Scales uniformly to end over time; Setup, which runs through Play(true), first resets the scale
 * to (start, start, 1).
 */
using DG.Tweening;
using UnityEngine;

public class UIScaleAnim : UIElement
{
	public float start;
	public float end;

	public override Tween CreateAnimation() {
		Transform transform = GetComponent<Transform>();
		Tween t = transform.DOScale(end, time);
		return SetEasing(t);
	}

	public override void Setup() {
		Transform transform = GetComponent<Transform>();
		transform.localScale = new Vector3(start, start, 1);
	}
}
