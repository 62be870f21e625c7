using DG.Tweening;
using UnityEngine;

/// <summary>
/// One slot of a kill objective in the gameplay list. It stands for one enemy of the objective's
/// kind and is checked once more enemies of that kind have been killed than the slots before it.
/// </summary>
public class UIGameplayObjectiveElement : MonoBehaviour {
	[SerializeField] private GameObject check;

	private int _index;
	private int _number;
	private bool _beaten;

	/// <summary>
	/// index is the objective's index in the tracker.
	/// </summary>
	public void SetIndex(int index) {
		_index = index;
	}

	/// <summary>
	/// The slot's place among its objective's slots, counted from the earlier ones in the list.
	/// </summary>
	public void InitIndex() {
		_number = 0;
		for (var i = 0; i < transform.GetSiblingIndex(); i++) {
			if (transform.parent.GetChild(i).GetComponent<UIGameplayObjectiveElement>()._index == _index) _number++;
		}
	}

	public void SetActive(bool active) {
		gameObject.SetActive(active);
	}

	public void Show() {
		SetActive(true);
		transform.localScale = Vector3.zero;
		transform.DOScale(1f, .3f).SetEase(Ease.OutBack);
	}

	private int GetKills(ObjectivesTracker tracker) {
		tracker.GetEnemiesKilled().TryGetValue(tracker.GetObjectiveId(_index), out var kills);
		return kills;
	}

	public bool IsBeaten(ObjectivesTracker tracker) => GetKills(tracker) > _number;

	/// <summary>
	/// Beaten as of the last refresh, before the tracker's newest data.
	/// </summary>
	public bool IsBeatenBefore(ObjectivesTracker tracker) => _beaten;

	public bool IsNext(ObjectivesTracker tracker) => GetKills(tracker) == _number;

	/// <summary>
	/// Checks the slot when it is beaten; a slot beaten just now punches unless instant.
	/// </summary>
	public void RefreshProgressValue(ObjectivesTracker tracker, bool instant = false) {
		var wasBeaten = _beaten;
		_beaten = IsBeaten(tracker);
		check.SetActive(_beaten);
		if (_beaten && !wasBeaten && !instant) transform.DOPunchScale(Vector3.one * .2f, .3f);
	}
}
