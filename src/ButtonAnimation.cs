/*
 * Abstract MonoBehaviour base; each subclass implements Play for its button effect.
 */
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class ButtonAnimation : MonoBehaviour
{
	public abstract void Play();
}
