using DG.Tweening;
using UnityEngine;

public class Spinner : MonoBehaviour
{
    [SerializeField]
    private float rotateSpeed;
    [SerializeField]
    private float time = 3f;
    private Tween _tween;
    private void Awake()
    {
    }

    public void AdjustSpeed(float speed)
    {
    }
}
