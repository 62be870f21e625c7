using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

public class SoundWaves : MonoBehaviour
{
	/// <summary>
	/// Wave transforms are kept in separate left and right lists.
	/// </summary>
	private List<Transform> left;

	private List<Transform> right;

	public bool playing;

	public void OnEnable()
	{
		Init();
		Resume();
	}

	public void OnDisable()
	{
		Cancel();
	}

	/// <summary>
	/// Children left of the centre are the left waves and the rest the right ones, each side
	/// ordered from the centre out.
	/// </summary>
	private void Init()
	{
		if (left != null)
			return;
		left = new List<Transform>();
		right = new List<Transform>();
		foreach (Transform child in transform)
			(child.localPosition.x < 0f ? left : right).Add(child);
		left.Sort((a, b) => b.localPosition.x.CompareTo(a.localPosition.x));
		right.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
	}

	/// <summary>
	/// Pulses the id-th wave of both sides from flat to full height and back, forever; the
	/// further out a wave is, the later it starts, so the pulse runs outwards.
	/// </summary>
	private void ScaleY(int id)
	{
		foreach (List<Transform> side in new[] { left, right })
		{
			if (id >= side.Count)
				continue;
			side[id].localScale = new Vector3(side[id].localScale.x, 0.1f, side[id].localScale.z);
			side[id].DOScaleY(1f, 0.25f).SetDelay(id * 0.08f).SetLoops(-1, LoopType.Yoyo);
		}
	}

	/// <summary>
	/// Stops the pulse and leaves every wave at full height.
	/// </summary>
	public void Cancel()
	{
		playing = false;
		foreach (Transform wave in left.Concat(right))
		{
			wave.DOKill();
			wave.localScale = new Vector3(wave.localScale.x, 1f, wave.localScale.z);
		}
	}

	public void Resume()
	{
		if (playing)
			return;
		playing = true;
		for (int i = 0; i < Mathf.Max(left.Count, right.Count); i++)
			ScaleY(i);
	}
}
