/*
 * A base for tween-driven UI animations. Play can run Setup first, then kills any current tween
 * and schedules StartTween after delay plus 0.05 seconds, so a delay of 0.3 fires at 0.35.
 * StartTween builds the subclass's tween, applies the autokill and timescale settings, and hooks
 * up the OnStart and OnComplete events.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class UIElement : MonoBehaviour
{
	public bool autokill = true;
	public bool autoplay = false;
	public bool timescaleIndependant = false;
	public bool killOnDisable = false;
	public float time;
	public float delay;
	public Ease easing;
	public UnityEvent OnStart;
	public UnityEvent OnComplete;
	protected Tween _tween;

	public virtual Tween CreateAnimation() {
		return null;
	}

	public Tween SetEasing(Tween tween) {
		return tween.SetEase(easing);
	}

	private void OnEnable() {
		if(autoplay) {
			Play(true);
		}
	}

	private void OnDisable() {
		if(killOnDisable && _tween != null) {
			_tween.Kill();
		}
	}

	public void AddCallbacks() {
		_tween.OnStart(() => this.OnStart.Invoke()).OnComplete(() => this.OnComplete.Invoke());
	}

	public virtual void Setup() { }

	public void Play(bool setup = false) {
		if(setup) {
			Setup();
		}
		if(_tween != null) {
			_tween.Kill();
		}

		Invoke("StartTween", delay +.05f);
	}

	private void StartTween() {
		// Subclasses must override CreateAnimation, because the base version returns null.
		_tween = CreateAnimation().SetAutoKill(autokill).SetUpdate(timescaleIndependant);
		AddCallbacks();
	}
}
