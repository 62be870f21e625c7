using System;
using DG.Tweening;
using UnityEngine;

public class UIAnimator : MonoBehaviour
{
    public Action onStart;
    public Action onComplete;
    private Sequence _sequence;

    private void OnEnable()
    {
        // Rebuilt on every enable, so the entrance animation replays whenever the panel is shown.
        // The panel pops in from zero scale, on unscaled time so it also plays while paused.
        transform.localScale = Vector3.zero;
        _sequence = DOTween.Sequence()
            .Append(transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack))
            .SetUpdate(true)
            .OnStart(() => onStart?.Invoke())
            .OnComplete(() => onComplete?.Invoke());
    }

    public Sequence GetSequence()
    {
        return _sequence;
    }

    private void OnDestroy()
    {
        if (_sequence != null)
        {
            // Stops tweening once the object is destroyed.
            _sequence.Kill();
            _sequence = null;
        }
    }
}
