using System;
using UnityEngine;

/// <summary>
/// The tutorial panel: one page per tutorial type, each shown once. Whether a tutorial was shown
/// is kept in PlayerPrefs under "Tutorial." and its type, as the game keeps its tutorial flags.
/// </summary>
public class UITutorial : UIPanel
{
    public enum TutorialType
    {
        Start,
        StackPlus
    }

    public class Tutorial
    {
        private readonly TutorialType _type;

        public Tutorial(TutorialType type)
        {
            _type = type;
        }

        public bool IsShown
        {
            get { return PlayerPrefs.GetInt("Tutorial." + _type) == 1; }
            set { PlayerPrefs.SetInt("Tutorial." + _type, value ? 1 : 0); }
        }
    }

    [SerializeField] private GameObject startPage;
    [SerializeField] private GameObject stackPlusPage;

    private Action _onDone;
    private bool _pause;

    /// <summary>
    /// True when the scene's UI has the tutorial panel (awake or not yet); tutorial then holds that
    /// type's shown flag.
    /// </summary>
    public static bool ContainsTutorial(TutorialType type, out Tutorial tutorial)
    {
        tutorial = new Tutorial(type);
        return UIController.Get.GetPanel<UITutorial>(UI.Tutorial) != null;
    }

    /// <summary>
    /// Shows the page of type. onDone runs once the player closes it (OnClose, its button); with
    /// pause the game stands still meanwhile.
    /// </summary>
    public void Init(TutorialType type, Action onDone = null, bool pause = false)
    {
        startPage.SetActive(type == TutorialType.Start);
        stackPlusPage.SetActive(type == TutorialType.StackPlus);
        _onDone = onDone;
        _pause = pause;
        if (_pause) Time.timeScale = 0f;
    }

    public void OnClose()
    {
        if (_pause) Time.timeScale = 1f;
        Hide();
        if (_onDone != null) _onDone();
    }
}
