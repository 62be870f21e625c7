/*
 * Moves the anchored position by or to moveTo, relative to the current position by default, after
 * placing the object at moveFrom when autoplaying. loop makes it bounce back and forth forever;
 * otherwise continous plays out and back once.
 */
using DG.Tweening;
using UnityEngine;

public class UIUpDownAnim : UIElement
{
	public bool relative = true;
	public bool loop = false;
	public bool continous = false;
	public Vector2 moveTo;
	public Vector2 moveFrom;

	public override Tween CreateAnimation() {
		RectTransform rect = GetComponent<RectTransform>();
		Vector2 position = rect.anchoredPosition;
		if(autoplay) {
			rect.anchoredPosition = moveFrom;
		}
		Tween t = rect.DOAnchorPos(moveTo, time, relative);
		// The third argument is DOAnchorPos's snapping; relative is DOTween's own setting.
		t.SetRelative(relative);
		if(loop) {
			t.SetAutoKill(false).SetLoops(-1, LoopType.Yoyo);
		}
		else if(continous) {
			// The two yoyo loops go out and back, then OnComplete restores the position captured
			// before any reset to moveFrom.
			t.SetAutoKill(false).SetLoops(2, LoopType.Yoyo).OnComplete(() => rect.anchoredPosition = position);
		}
		return SetEasing(t);
	}
}
