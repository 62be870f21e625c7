/*
 * Builds a runtime debug menu in which toggles, sliders, buttons and left/right pickers are made
 * from prefabs under itemList, and each is wired to a callback through Unity UI events. Init fills
 * the menu with a quality picker registered through debuger, an FPS meter toggle and two
 * camera-position buttons, then sets initialized. Awake runs Init only on iPhone builds that are
 * not consoles, or when forceOn is set. OnEnable clears itemList and runs Init again, so the rows
 * are rebuilt each time the menu opens. While the menu is enabled and pauseWhileOpen is set, game
 * time is frozen through Time.timeScale.
 */
using System;
using Cinemachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class DebugUI : MonoBehaviour {
	/// <summary>
	/// Static, so setting it affects every DebugUI; it must be set before Awake runs for Awake to
	/// build the menu.
	/// </summary>
	public static bool forceOn;
	[Header("Prefabs")]
	public GameObject togglePrefab;
	public GameObject sliderPrefab;
	public GameObject buttonPrefab;
	public GameObject inlinePanelPrefab;
	public GameObject inlineTogglePrefab;
	public GameObject leftRightButtonPrefab;
	public GameObject leftRightRetriggerButtonPrefab;
	public Debugger debuger;
	public bool pauseWhileOpen;
	/// <summary>
	/// Parent of every row the Create methods make; Reinitialize destroys all of its children.
	/// </summary>
	[SerializeField] private Transform itemList;

	/// <summary>
	/// Set true at the end of Init, and false in Reinitialize just before Init runs again.
	/// </summary>
	private bool initialized;
	private int schemeindex;

	void Awake() {
		// && binds tighter than ||, so forceOn alone is enough on any platform.
		if (Application.platform == RuntimePlatform.IPhonePlayer && SystemInfo.deviceType != DeviceType.Console || forceOn) {
			Init();
		}
	}
	
	void OnEnable() {
		// Runs after Awake, so rows that Awake already built are destroyed and built again instead
		// of being kept twice.
		Reinitialize();

		if (pauseWhileOpen) {
			Time.timeScale = 0;
		}
	}

	void OnDisable() {
		// Time runs again wherever OnEnable stopped it.
		if (pauseWhileOpen || forceOn && Application.isPlaying) {
			Time.timeScale = 1;
		}
	}

	public void Init() {
		// The quality name is read once here, so the label shows the level from when Init ran; the
		// first and third callbacks both raise the level and the second lowers it.
		debuger.AddOptionWithTab("Debug/Quality","Level",GetQualityString(),()=>{
			QualitySettings.IncreaseLevel();
		},
		()=>{
			QualitySettings.DecreaseLevel();
		},
		()=>{
			QualitySettings.IncreaseLevel();
		});

		// Starts from whether the meter object is currently active in the hierarchy; the toggle
		// then shows or hides that object.
		CreateToggle("FPS Meter",RoundedRectDebugMeter.Instance.gameObject.activeInHierarchy,isOn => {
			
			Debug.Log("TOGGLING FPS");
			RoundedRectDebugMeter.Instance.gameObject.SetActive(isOn);
		});
		
		CreateButton("Copy Current Pos", Color.white, () => {
			var copyPos = Camera.main.transform.position;
			// The z value is replaced with a fixed depth before the text goes to the system
			// clipboard.
			copyPos.z = -10.5f;
			GUIUtility.systemCopyBuffer = copyPos.ToString();
		});
		
		CreateButton("Paste & Goto Pos", Color.white, () => {
			var pastedPos = GUIUtility.systemCopyBuffer.FromString();
			// The active camera must be a CinemachineVirtualCamera; the cast throws an
			// InvalidCastException for any other camera type.
			var live = (CinemachineVirtualCamera)Camera.main.GetComponent<CinemachineBrain>().ActiveVirtualCamera;
			// Only the position changes; the camera keeps its current raw orientation.
			live.ForceCameraPosition(pastedPos, live.State.RawOrientation);
		});
		
		initialized = true;
	}

	private void Reinitialize() {
		// Destroy is deferred to the end of the frame, so the old rows stay in the hierarchy until
		// then.
		for (int i = itemList.childCount - 1; i >= 0; i--) {
			GameObject.Destroy(itemList.GetChild(i).gameObject);
		}
		initialized = false;
		Init();
    }

	/// <summary>A left/right option whose label is a button too (Debugger.AddOptionWithTab).</summary>
	public void AddOption(string text, UnityAction onClick, UnityAction onLeft, UnityAction onRight) {
		// The row's Text child must have a Button, and onClick is added to it; onLeft and onRight
		// go to the arrow buttons, and the text is white.
		CreateLeftRightButton(text, Color.white, onLeft, onRight).transform.Find("Text").GetComponent<Button>().onClick.AddListener(onClick);
	}

	public bool IsInitialized() {
		return initialized;
	}
	
	public void Close() {
		Debug.Log("missing code to close Unity Profiler");

		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Maps levels 0 to 3 and level 6 to names; any other level, such as 4 or 5, falls through to
	/// "Very High".
	/// </summary>
	string GetQualityString() {
		switch (QualitySettings.GetQualityLevel())
		{
			case 0:
				return "Very Low";
			case 1:
				return "Low";
			case 2:
				return "Medium";
			case 3:
				return "High";
			case 6:
				return "Custom";
		}
		
		return "Very High";
	}

	/// <summary>
	/// Each toggle gets its own new inline panel row under itemList.
	/// </summary>
	void CreateToggle(string text, bool isOn, UnityAction<bool> onChanged) => CreateInlineToggle(CreateInlinePanel().transform, text, isOn, onChanged);

	/// <summary>
	/// min and max are set before value, so the start value is not clamped to the slider's old
	/// range; no listener is attached yet, so setting value fires no callback.
	/// </summary>
	GameObject CreateSlider(string text, float startValue, float min, float max, UnityAction<float> onChanged) {
		var sliderObj = GameObject.Instantiate(sliderPrefab, itemList);
		sliderObj.transform.Find("Text").GetComponent<Text>().text = text;
		var slider = sliderObj.GetComponentInChildren<Slider>();
		slider.minValue = min;
		slider.maxValue = max;
		slider.value = startValue;
		var valueText = sliderObj.transform.Find("Value").GetComponent<Text>();
		void OnValueChanged(float value) {
			// Shows two decimals, so 0.5 appears as "0.50".
			valueText.text = value.ToString("0.00");
		}
		slider.onValueChanged.AddListener(OnValueChanged);
		// Called once by hand so the label shows the start value; the caller's onChanged is not
		// called for it.
		OnValueChanged(startValue);
		// Added after the label listener, so on each change the label updates first.
		slider.onValueChanged.AddListener(onChanged);
		return sliderObj;
	}

	/// <summary>
	/// Integer variant: wholeNumbers makes the slider snap to integers, and onSlider, when given,
	/// receives the finished row.
	/// </summary>
	GameObject CreateSlider(string text, int startValue, int min, int max, UnityAction<int> onChanged, UnityAction<GameObject> onSlider = null) {
		var sliderObj = GameObject.Instantiate(sliderPrefab, itemList);
		sliderObj.transform.Find("Text").GetComponent<Text>().text = text;
		var slider = sliderObj.GetComponentInChildren<Slider>();
		slider.wholeNumbers = true;
		slider.minValue = min;
		slider.maxValue = max;
		slider.value = startValue;
		var valueText = sliderObj.transform.Find("Value").GetComponent<Text>();
		void OnValueChanged(float value) {
			// The cast truncates toward zero, but with wholeNumbers set the value is already
			// whole.
			var intValue = (int)value;
			valueText.text = intValue.ToString();
		}
		slider.onValueChanged.AddListener(OnValueChanged);
		OnValueChanged(startValue);
		// Wraps the caller's int callback so that it receives the float value cast to int.
		slider.onValueChanged.AddListener(floatValue => onChanged((int)floatValue));
		if (onSlider != null) {
			onSlider(sliderObj);
		}
		return sliderObj;
	}

	/// <summary>
	/// The prefab's Text child takes the label and its color, and the root Button gets onClick.
	/// </summary>
	GameObject CreateButton(string text, Color color, UnityAction onClick) {
		var buttonObj = GameObject.Instantiate(buttonPrefab, itemList);
		buttonObj.transform.Find("Text").GetComponent<Text>().text = text;
		buttonObj.transform.Find("Text").GetComponent<Text>().color = color;
		buttonObj.GetComponent<Button>().onClick.AddListener(onClick);
		return buttonObj;
	}

	/// <summary>
	/// Left and Right each need a Button on themselves or below them; a click runs that side's
	/// callback and then onBothButtons with this row, which is skipped when onBothButtons is null.
	/// </summary>
	GameObject CreateLeftRightButton(string text, Color color, UnityAction onClickLeft, UnityAction onClickRight, UnityAction<GameObject> onBothButtons = null) {
		var buttonGO = GameObject.Instantiate(leftRightButtonPrefab, itemList);
		buttonGO.transform.Find("Text").GetComponent<Text>().text = text;
		buttonGO.transform.Find("Text").GetComponent<Text>().color = color;
		buttonGO.transform.Find("Left").GetComponentInChildren<Button>().onClick.AddListener(onClickLeft);
		buttonGO.transform.Find("Right").GetComponentInChildren<Button>().onClick.AddListener(onClickRight);
		UnityAction onClickBoth = () => onBothButtons?.Invoke(buttonGO);
		buttonGO.transform.Find("Left").GetComponentInChildren<Button>().onClick.AddListener(onClickBoth);
		buttonGO.transform.Find("Right").GetComponentInChildren<Button>().onClick.AddListener(onClickBoth);
		return buttonGO;
	}
	
	/// <summary>
	/// Same wiring as CreateLeftRightButton, but built from leftRightRetriggerButtonPrefab.
	/// </summary>
	GameObject CreateLeftRightRetriggerButton(string text, Color color, UnityAction onClickLeft, UnityAction onClickRight, UnityAction<GameObject> onBothButtons = null) {
		var buttonGO = GameObject.Instantiate(leftRightRetriggerButtonPrefab, itemList);
		buttonGO.transform.Find("Text").GetComponent<Text>().text = text;
		buttonGO.transform.Find("Text").GetComponent<Text>().color = color;
		buttonGO.transform.Find("Left").GetComponentInChildren<Button>().onClick.AddListener(onClickLeft);
		buttonGO.transform.Find("Right").GetComponentInChildren<Button>().onClick.AddListener(onClickRight);
		UnityAction onClickBoth = () => onBothButtons?.Invoke(buttonGO);
		buttonGO.transform.Find("Left").GetComponentInChildren<Button>().onClick.AddListener(onClickBoth);
		buttonGO.transform.Find("Right").GetComponentInChildren<Button>().onClick.AddListener(onClickBoth);
		return buttonGO;
	}

	GameObject CreateInlinePanel() => GameObject.Instantiate(inlinePanelPrefab, itemList);

	/// <summary>
	/// isOn is set before the listener is added, so the start value does not call onChanged.
	/// </summary>
	GameObject CreateInlineToggle(Transform parent, string text, bool isOn, UnityAction<bool> onChanged) {
		var toggleObj = GameObject.Instantiate(inlineTogglePrefab, parent);
		toggleObj.transform.Find("Text").GetComponent<Text>().text = text;
		var toggle = toggleObj.transform.Find("Toggle").GetComponent<Toggle>();
		toggle.isOn = isOn;
		toggle.onValueChanged.AddListener(onChanged);
		return toggleObj;
	}
}
