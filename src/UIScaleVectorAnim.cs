/*
 * Scales the transform to endScale over time. With checkYoyo and autoplay both on, localScale is
 * set to startScale once the tween is created, and Setup calls Play without setup when autoplay is
 * on or checkYoyo is off.
 */
using DG.Tweening;
using UnityEngine;

public class UIScaleVectorAnim : UIElement
{
	public Vector3 startScale = new Vector3(1, 1, 1);
	public Vector3 endScale = new Vector3(1, 1, 1);
	public bool checkYoyo = true;

	public override Tween CreateAnimation() {
		Tween t = base.transform.DOScale(endScale, time);
		if(checkYoyo && autoplay) {
			base.transform.localScale = startScale;
		}
		return SetEasing(t);
	}

	public override void Setup() {
		if(autoplay || !checkYoyo) {
			base.Play(false);
		}
	}
}
