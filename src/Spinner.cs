using DG.Tweening;
using UnityEngine;

public class Spinner : MonoBehaviour
{
    [SerializeField]
    private float rotateSpeed;
    [SerializeField]
    private float time = 3f;
    private Tween _tween;
    /// <summary>
    /// Turns rotateSpeed full turns every time seconds, at an even pace, forever.
    /// </summary>
    private void Awake()
    {
        _tween = transform.DOLocalRotate(new Vector3(0f, 0f, -360f * rotateSpeed), time, RotateMode.FastBeyond360)
            .SetEase(Ease.Linear)
            .SetLoops(-1, LoopType.Incremental);
    }

    /// <summary>
    /// Scales the turning pace: 2 turns twice as fast.
    /// </summary>
    public void AdjustSpeed(float speed)
    {
        _tween.timeScale = speed;
    }
}
