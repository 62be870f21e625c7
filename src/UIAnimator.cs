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
        _sequence = UIAnimationHandler.AnimateUI(gameObject.GetRectTransform());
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
