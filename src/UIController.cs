/*
 * Keeps a lookup of the UIPanel and UIHeader objects found in the loaded scenes, keyed by each
 * one's type field, and opens or closes panels by that key. Awake publishes the instance through
 * the static Get and builds both maps, deactivating each object it finds. After that, Show calls
 * the panel's own Show before activating it, and Hide hands over to the panel. While the
 * controller is enabled, purchase events show and hide the Loading panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIController : MonoBehaviour
{
	public static UIController Get;

	[SerializeField] private Canvas topCanvas;
	private Dictionary<Headers, UIHeader> headers;
	private Dictionary<UI, UIPanel> panels;

	public Spinner spinner;
	public GameObject noConnection;
	public GameObject noConnectionTop;

	private void Awake() {
		Get = this;
		headers = new Dictionary<Headers, UIHeader>();
		panels = new Dictionary<UI, UIPanel>();
		MapUI();
	}

	private void OnEnable() {
		PurchaseMonitor.onPurchaseStarted += PurchaseStarted;
		PurchaseMonitor.onPurchaseEnded += PurchaseEnded;
	}

	private void OnDisable() {
		PurchaseMonitor.onPurchaseStarted -= PurchaseStarted;
		PurchaseMonitor.onPurchaseEnded -= PurchaseEnded;
	}

	private void PurchaseStarted() {
		Show(UI.Loading);
	}

	private void PurchaseEnded(bool success) {
		Hide(UI.Loading);
	}

	private void MapUI() {
		// FindObjectsOfType returns only active objects, so a panel that starts inactive is never
		// registered, and looking it up later throws KeyNotFoundException.
		UIPanel[] foundPanels = UnityEngine.Object.FindObjectsOfType<UIPanel>();
		foreach(UIPanel panel in foundPanels) {
			// Dictionary.Add throws on a duplicate key, so each UI value may belong to only one
			// panel in the scene.
			panels.Add(panel.type, panel);
			panel.gameObject.SetActive(false);
		}
		UIHeader[] foundHeaders = UnityEngine.Object.FindObjectsOfType<UIHeader>();
		foreach(UIHeader header in foundHeaders) {
			headers.Add(header.type, header);
			header.gameObject.SetActive(false);
		}
	}

	public UIPanel ShowAndReturn(UI panel) {
		Show(panel);
		return panels[panel];
	}

	public T ShowAndReturn<T>(UI panel) {
		Show(panel);
		return (T)(object)panels[panel];
	}

	public void Show(UI panel) {
		// A panel that is already active is left alone, so its Show does not run again; TryToShow
		// is the variant that re-runs it.
		if(!panels[panel].gameObject.activeSelf) {
			panels[panel].Show();
			panels[panel].gameObject.SetActive(true);
		}
	}

	public void TryToShow(UI panel) {
		if(!panels[panel].gameObject.activeSelf) {
			panels[panel].Show();
			panels[panel].gameObject.SetActive(true);
		}
		else {
			panels[panel].Show();
		}
	}

	public void Hide(UI panel) {
		if(panels[panel].gameObject.activeSelf) {
			panels[panel].Hide();
		}
	}

	/// <summary>
	/// The back button (Escape) with nothing over it: in a level it pauses the game, elsewhere it asks to quit.
	/// </summary>
	public void OnBack() {
		Show(panels[UI.Gameplay].gameObject.activeSelf ? UI.Pause : UI.Exit);
	}

	public void OnPanelChange() {
	}

	public UIHeader GetHeader(Headers type) {
		return headers[type];
	}

	public T GetPanel<T> (UI type) where T : UIPanel
    {
        return (T) panels[type];
    }
}
