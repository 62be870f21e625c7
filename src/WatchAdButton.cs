using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity adds a Button whenever this component is added, so one is always present on the object.
/// </summary>
[RequireComponent(typeof(Button))]
public class WatchAdButton : MonoBehaviour
{
    public GameObject _watchAd;
    public GameObject _waitForAd;
    public List<GameObject> watchAdObjects;

    private Action _onSuccess;
    private Action _onFail;
    private string _adId;
    private ButtonTimer _timer;
    private Button _btn;
    private YoYoButton _yoyo;

    private bool _initialized = false;
    /// <summary>
    /// The timer defaults to 10 seconds, which matches the defaults of SetTimer and Recheck.
    /// </summary>
    public bool Setup(string adId, Action callback, Action onFail = null, float time = 10f)
    {
        return false;
    }

    public void SetAd(string id)
    {
    }
    public void SetTimer(float time = 10)
    {
    }

    public void SetInteractable(bool interact, bool stopTimer = false)
    {
    }

    public void Hide()
    {
    }

    private void Check()
    {
    }

    private void OnClick()
    {
    }

    /// <summary>
    /// Shows the watch-ad objects while a rewarded ad is available, the waiting ones otherwise.
    /// </summary>
    public void LoadContent()
    {
        bool available = Gameplay.IsRewardedAvailable(_adId);
        _watchAd.SetActive(available);
        _waitForAd.SetActive(!available);
    }

    public bool IsAdAvailable()
    {
        return false;
    }

    public void Recheck(int time = 10)
    {
    }
}
