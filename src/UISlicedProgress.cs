using UnityEngine;
using DG.Tweening;

public class UISlicedProgress : MonoBehaviour
{
    private RectTransform _rectTransform;
    private RectTransform _fillparent;
    float _fill;

    public void SetFill(float fill)
    {

    }
    public Tween DOFill(float fill, float time)
    {
        // This sequence is returned even when empty, so callers always receive a Tween to chain or
        // kill.
        Sequence seq = DOTween.Sequence();

        return seq;
    }
    public void DOKill()
    {

    }
    public float GetFill()
    {
        return 0;
    }
}
