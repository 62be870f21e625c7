using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UICurrency : MonoBehaviour
{
	private void OnEnable()
	{
		// The counter shows the saved amount as soon as it appears.
		UpdateValueTo(GetAmount());
	}

	/// <summary>
	/// Counts from the shown amount to the saved one over time, after delay.
	/// </summary>
	public void UpdateCurrency(float time = 0, float delay = 0.2f)
	{
		_increaseTween.Kill();
		_increaseTween = DOTween.To(() => _count, UpdateValueTo, GetAmount(), time).SetDelay(delay);
	}

	public void UpdateValueTo(int newValue)
	{
		_count = newValue;
		value.text = newValue.ToString();
	}

	public bool KeepShowing()
	{
		// A pending Deactivate invoke means the counter is already scheduled to hide.
		if(IsInvoking("Deactivate"))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Adds to the shown amount, e.g. as each flying coin arrives, with a punch of the icon.
	/// </summary>
	public void Add(int amount)
	{
		UpdateValueTo(_count + amount);
		icon.DOPunchScale(Vector3.one * 0.2f, 0.2f);
	}

	private int GetAmount()
	{
		switch(currency)
		{
			case UICurrencies.Types.Cash:
			{
				// Shown amount is the player's saved balance.
				return Var.save.cash;
			}
			case UICurrencies.Types.Keys:
			{
				return Var.save.keys;
			}
			case UICurrencies.Types.Gems:
			{
				return Var.save.gems;
			}
		}
		// Any other type, Phone included, reads as zero.
		return 0;
	}

	/// <summary>
	/// Where flying currency heads for: the reference point on the counter.
	/// </summary>
	public Vector3 GetReferencePos()
	{
		return reference.position;
	}

	public void Activate(bool active)
	{
		gameObject.SetActive(active);
	}

	private void Deactivate()
	{
		Activate(false);
	}

	[SerializeField]
	private Text value;

	[SerializeField]
	private RectTransform icon;

	[SerializeField]
	private RectTransform reference;

	public UICurrencies.Types currency;

	/// <summary>
	/// The flying piece of this currency (FlyingCurrency spawns it).
	/// </summary>
	public GameObject prefab;

	private int _count;

	private Tween _increaseTween;

	private bool _wasActive;
}
