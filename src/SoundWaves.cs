using System.Collections.Generic;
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
	}

	public void OnDisable()
	{
	}

	private void Init()
	{
	}

	private void ScaleY(int id)
	{
	}

	public void Cancel()
	{
	}

	public void Resume()
	{
	}
}
