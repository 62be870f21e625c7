/*
 * Pulses the transform's scale back and forth forever as a yoyo tween whose id is this component.
 * Awake records the starting scale, and OnEnable plays the tween when playOnEnable is set. Stop
 * and OnDisable kill every tween on the transform.
 */
using DG.Tweening;
using UnityEngine;

public class YoYoButton : ButtonAnimation
{
	public float amount;
	public float time;
	public bool relative;
	public bool playOnEnable;
	[System.NonSerialized] public bool playing = false;
	public float delay;
	public Ease ease;
	private Vector3 initialScale;
	public bool timeIndependant;

	void Awake() {
		initialScale = transform.localScale;
	}

	void OnEnable() {
		if(playOnEnable)
			Play();
	}

	public void SetInitialScaleAndPlay(Vector3 scale) {
		initialScale = scale;
		Play();
	}

	public override void Play() {
		if(amount < 0) {
			// The target scale is uniform and built from initialScale.x alone, so with relative
			// off, an x of 1 and an amount of -0.1 pulse all axes toward 0.9.
			transform.DOScale(initialScale.x + amount, time)
				.SetEase(ease)
				.SetRelative(relative)
				.SetLoops(-1, LoopType.Yoyo)
				.SetId(this)
				.SetUpdate(timeIndependant)
				.Play();
			playing = true;
		}
		else {
			transform.DOScale(initialScale.x + amount, time)
				.SetEase(ease)
				.SetRelative(relative)
				.SetLoops(-1, LoopType.Yoyo)
				.SetUpdate(timeIndependant)
				.SetId(this)
				.Play();
			playing = true;
		}
	}

	public void Stop() {
		transform.DOKill();
		playing = false;
	}

	void OnDisable() {
		transform.DOKill();
	}
}
