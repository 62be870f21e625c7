using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity adds a Button when this is attached and keeps it while this component exists.
/// </summary>
[RequireComponent(typeof(Button))]
public class ButtonTimer : MonoBehaviour
{ 
    [SerializeField] private Text _text;
    private float _time;
    private float _checkTime;
    private float _progress;
    private Action _onCheck;
    
    void Awake()
    {
        _checkTime = 1;
    }
    /// <summary>
    /// Seconds left on the countdown.
    /// </summary>
    public float TimeLeft => _time;

    public void SetWatch(float time, float checkTime, Action check)
    {
        _time = time;
        _checkTime = checkTime;
        _onCheck = check;
    }

    public void Stop()
    {
        _checkTime = 0;
    }
    // Update is called once per frame
    void Update()
    {
        // Stopped: the countdown and its checks wait for the next SetWatch.
        if (_checkTime <= 0) return;
        _time = Mathf.Max(0f, _time - Time.deltaTime);
        if (Time.time - _checkTime > 0)
        {
            _checkTime += 1;
            _onCheck?.Invoke();
        }
        // Shows whole minutes and seconds, so _time 125.7 gives "2:5" with seconds not
        // zero-padded.
        _text.text = (int)_time/60 + ":" + (int)_time % 60;
    }
}
