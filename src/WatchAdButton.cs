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
        if (!_initialized)
        {
            _btn = GetComponent<Button>();
            _timer = GetComponent<ButtonTimer>();
            _btn.onClick.AddListener(OnClick);
            _initialized = true;
        }
        _onSuccess = callback;
        _onFail = onFail;
        gameObject.SetActive(true);
        SetAd(adId);
        SetTimer(time);
        return IsAdAvailable();
    }

    public void SetAd(string id)
    {
        _adId = id;
        LoadContent();
    }
    /// <summary>
    /// The offer's countdown: checked every second, it lapses when the time is up.
    /// </summary>
    public void SetTimer(float time = 10)
    {
        _timer.SetWatch(time, Time.time + 1, Check);
        SetInteractable(IsAdAvailable());
    }

    public void SetInteractable(bool interact, bool stopTimer = false)
    {
        _btn.interactable = interact;
        if (stopTimer)
            _timer.Stop();
    }

    public void Hide()
    {
        _timer.Stop();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The button follows the ad's availability; once the countdown ends the offer is gone (onFail).
    /// </summary>
    private void Check()
    {
        LoadContent();
        SetInteractable(IsAdAvailable());
        if (_timer.TimeLeft <= 0)
        {
            Hide();
            _onFail?.Invoke();
        }
    }

    /// <summary>
    /// Shows the rewarded ad: watched, the button goes and rewards (onSuccess); otherwise it is offered again.
    /// </summary>
    private void OnClick()
    {
        SetInteractable(false, true);
        Gameplay.ShowRewarded(_adId, success =>
        {
            if (success)
            {
                Hide();
                _onSuccess();
            }
            else
            {
                Recheck();
            }
        });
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
        return Gameplay.IsRewardedAvailable(_adId);
    }

    public void Recheck(int time = 10)
    {
        SetTimer(time);
    }
}
