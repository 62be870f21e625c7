/*
 * Spins a blade object with a looping DOTween rotation whose timeScale sets its speed, and swaps
 * between the moving and still blade models. A full start or stop detaches the blades from their
 * parent and rebuilds the tween. A partial start or stop only changes the speed of the existing
 * tween.
 */
using DG.Tweening;
using UnityEngine;

public class HeliBlades : MonoBehaviour
{
    [SerializeField] private GameObject motionObj;
    [SerializeField] private GameObject staticObj;
    [SerializeField] private float rotationSpeed;
    [SerializeField] private Vector3 rotationAxis;

    private Tween _bladesRotation;
    private Rigidbody _rb;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody>();
    }

    public void StartRot(bool fullspeed)
    {
        if (fullspeed)
        {
            FullSpeed();
            return;
        }

        SpeedUp();
    }

    public void StopRot(bool fullstop)
    {
        if (fullstop)
        {
            FullStop();
            return;
        }

        SlowDown();
    }

    private void FullSpeed()
    {
        transform.parent = null;
        ToggleBlades(true);
        SpeedUp();
        // The detached blades are handed over to physics.
        _rb.isKinematic = false;
    }

    private void FullStop()
    {
        transform.parent = null;
        ToggleBlades(false);
    }

    private void SlowDown()
    {
        _bladesRotation.timeScale = 0.5f;
    }

    private void SpeedUp()
    {
        _bladesRotation.timeScale = rotationSpeed;
    }

    private void CreateRotation()
    {
        _bladesRotation?.Kill();
        // Each loop makes one full turn about rotationAxis in one second, so a timeScale of 3
        // gives three turns per second.
        _bladesRotation = transform.DORotate(rotationAxis * 360f, 1, RotateMode.LocalAxisAdd)
            .SetLoops(-1)
            .SetEase(Ease.Linear);
        // The rebuilt tween starts paused: SpeedUp sets the real speed, and after FullStop
        // IsSpinning reports false.
        _bladesRotation.timeScale = 0;
    }

    private void ToggleBlades(bool motion)
    {
        motionObj.SetActive(motion);
        staticObj.SetActive(!motion);
        CreateRotation();
    }

    public bool IsSpinning()
    {
        return _bladesRotation.timeScale > 0;
    }

    public void KillBlades()
    {
        _bladesRotation?.Kill();
    }
}
