/*
 * Sizes a sliced rect to a share of its parent's width and tweens that share with DOTween, tagged
 * with this component so DOKill stops it.
 */
using UnityEngine;
using DG.Tweening;

public class UISlicedProgress : MonoBehaviour
{
    private RectTransform _rectTransform;
    private RectTransform _fillparent;
    float _fill;

    /// <summary>
    /// fill is 0..1 of the parent's width: this sliced rect is stretched to that share of it.
    /// </summary>
    public void SetFill(float fill)
    {
        // The casts run once, on the first call, and the results are cached.
        if (_rectTransform == null)
        {
            _rectTransform = (RectTransform) transform;
            _fillparent = (RectTransform) transform.parent;
        }
        _fill = fill;
        // A parent width of 200 and a fill of 0.25 give a width of 50. The height is kept.
        _rectTransform.sizeDelta = new Vector2(_fillparent.rect.width * fill, _rectTransform.sizeDelta.y);
    }
    public Tween DOFill(float fill, float time)
    {
        Sequence seq = DOTween.Sequence();
        seq.SetTarget(this);
        // The tween starts from the last stored fill, not from the rect's current width.
        seq.Append(DOTween.To(GetFill, SetFill, fill, time));

        return seq;
    }
    public void DOKill()
    {
        DOTween.Kill(this);
    }
    public float GetFill()
    {
        return _fill;
    }
    public float Ratio
    {
        get { return GetFill(); }
        set { SetFill(value); }
    }
}
