using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Texts that rise from a world position over the screen and fade out (damage numbers and other
/// world messages). Awake registers it as The.DamageTexts or The.WorldTexts.
/// </summary>
public class UIWorldFloatingTexts : MonoBehaviour
{
	[SerializeField] private Text prefab;

	[SerializeField] private bool damage;

	[SerializeField] private float rise = 80f;

	[SerializeField] private float duration = 0.8f;

	private void Awake()
	{
		if (damage)
		{
			The.DamageTexts = this;
		}
		else
		{
			The.WorldTexts = this;
		}
	}

	public void Show(Vector3 worldPosition, string text, Color color)
	{
		Text label = Instantiate(prefab, transform);
		label.gameObject.SetActive(true);
		label.text = text;
		label.color = color;
		label.transform.position = Camera.main.WorldToScreenPoint(worldPosition);
		label.transform.DOMoveY(label.transform.position.y + rise, duration);
		label.DOFade(0f, duration).OnComplete(() => Destroy(label.gameObject));
	}
}
