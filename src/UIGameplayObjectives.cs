/*
 * Builds one objective widget for each available amount of each tracked objective and keeps the
 * widgets current. InitData groups the widgets by objective id, and only the first widget of each
 * objective starts active. While the panel is enabled it refreshes every widget and listens for
 * objective updates, which move through the matching group in order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGameplayObjectives : MonoBehaviour {
	[SerializeField] private Transform list;
	[SerializeField] private UIGameplayObjectiveElement elementPrefab;
	
	/// <summary>
	/// Widgets are grouped by objective id in creation order, and OnObjectivesUpdated relies on
	/// that order to find the first unbeaten one.
	/// </summary>
	private Dictionary<int, List<UIGameplayObjectiveElement>> elementMap = new();

	public void InitData(ObjectivesTracker tracker) {
		for (var i = 0; i < tracker.Count; i++) {
			var objectiveId = tracker.GetObjectiveId(i);
			var availableCount = tracker.GetMaxAvailableAmount(i);

			for (var j = 0; j < availableCount; j++) {
				var element = Instantiate(elementPrefab, list);
				element.SetIndex(i);
				
				AddElement(objectiveId, element);
				
				// Only the copy with j == 0 is visible at first; later copies stay hidden until
				// OnObjectivesUpdated shows them.
				element.SetActive(j == 0);
				element.InitIndex();
				element.RefreshProgressValue(tracker, j == 0);
			}
		}
	}

	/// <summary>
	/// The panel first opens once the level's enemies are tracked.
	/// </summary>
	private void Awake() {
		InitData(The.Tracker);
	}

	private void AddElement(int key, UIGameplayObjectiveElement element) {
		if (elementMap.ContainsKey(key)) {
			elementMap[key].Add(element);
		} else {
			elementMap.Add(key, new List<UIGameplayObjectiveElement> { element });
		}
	}

	private void OnEnable() {
		var tracker = The.Tracker;
		
		if(tracker == null) return;
		
		// Listens while enabled, as OnDisable stops listening.
		GameEvents.onObjectivesUpdated += OnObjectivesUpdated;
		foreach (var pair in elementMap) {
			foreach (var element in pair.Value) {
				element.InitIndex();
				element.RefreshProgressValue(tracker, !element.IsNext(tracker));
			}
		}
	}

	private void OnDisable() {
		ObjectivesTracker tracker = The.Tracker;
		
		if(tracker == null) return;
		
		GameEvents.onObjectivesUpdated -= OnObjectivesUpdated;
	}

	private void OnObjectivesUpdated(ObjectivesTracker tracker) {
		var objectiveId = tracker.GetObjectiveId();
		if(!elementMap.ContainsKey(objectiveId)) return;

		foreach (var element in elementMap[objectiveId]) {
			// Walks the group in order. Widgets beaten before are skipped, and a widget this
			// update beats lets the loop go on. The first widget still unbeaten is shown if it is
			// next, and the walk ends there.
			if(element.IsBeatenBefore(tracker)) continue;
			element.RefreshProgressValue(tracker);
			if(element.IsBeaten(tracker)) continue;
			if(element.IsNext(tracker)) element.Show();
			break;
		}
	}
}
