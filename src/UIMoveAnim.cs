using DG.Tweening;
using UnityEngine;

public class UIMoveAnim : UIElement
{
	public Vector2 moveTo;
	public Vector2 moveFrom;
	public bool moveToInitial;
	public bool relative;

	public override Tween CreateAnimation() {
		RectTransform rect = GetComponent<RectTransform>();
		// Takes the current position as the target before autoplay moves the element to moveFrom.
		if(moveToInitial) {
			moveTo = rect.anchoredPosition;
		}
		if(autoplay) {
			rect.anchoredPosition = moveFrom;
		}
		Tween t = rect.DOAnchorPos(moveTo, time, relative);
		// The third argument is DOAnchorPos's snapping; relative is DOTween's own setting.
		t.SetRelative(relative);
		return SetEasing(t);
	}
}
