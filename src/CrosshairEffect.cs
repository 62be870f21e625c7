/*
 * Spreads the crosshair's child images outward on shots and hits, and contracts them again over
 * time. A single _increase value holds the spread. OnShoot raises it up to maxIncrease, and OnHit
 * raises it up to maxIncrease+400. Both turn it into a logarithmic scale applied to each image's
 * recorded start position. GameUpdate decays the value and then relays the images out through
 * OnHit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CrosshairEffect : MonoBehaviour
{
    [SerializeField] private float maxIncrease;
    [SerializeField] private float increasePerShot;
    [SerializeField] private float returnSpeed;


     
    private List<Vector3> _initialPositions;
    
    private float _increase;
    void Awake()
    {
        // This handler ignores the shot argument and is subscribed once for the component's
        // lifetime.
        Controls.onShoot += _ => OnShoot();
        _initialPositions = new List<Vector3>();
        // Positions are stored in GetComponentsInChildren order, and later loops index them by
        // that same call, so the child image set and its order must not change.
        var images = GetComponentsInChildren<Image>();
        foreach (var child in images)
        {
            _initialPositions.Add(child.transform.localPosition);
        }
    }
    public void OnHit()
    {
        // A hit always adds a fixed 50 and has a cap 400 higher than a shot's, so hits can push
        // the spread wider.
        _increase += 50;
        if (_increase > maxIncrease + 400)
            _increase = maxIncrease + 400;
        
        var images = GetComponentsInChildren<Image>();
        for (var index = 0; index < images.Length; index++)
        {
            var image = images[index];
            // Mathf.Sign gives 1 for zero or positive x, so images at x ≥ 0 get 1 added to their
            // scale factor.
            var sign = Mathf.Sign(image.transform.localPosition.x);
            var addon = sign > 0 ? 1 : 0;
            // For example, with _increase 100 the log term is log10(100.01)·0.1375 ≈ 0.275, giving
            // a factor of 0.325, or 1.325 for an image with addon.
            var lnX = (Mathf.Log10(_increase + 0.01f) * 0.1375f)+ 0.05f+ addon;
            var pos = _initialPositions[index] * lnX;
            // The Lerp moves only part of the way on each call: at 60 fps, deltaTime·20 ≈ 0.33 of
            // the remaining distance.
            image.transform.localPosition = Vector3.Lerp(image.transform.localPosition, pos, Time.deltaTime * 20);
        }
    }
    public void OnShoot()
    {
        _increase += increasePerShot;
        if (_increase > maxIncrease)
            _increase = maxIncrease;
        
        var images = GetComponentsInChildren<Image>();
        for (var index = 0; index < images.Length; index++)
        {
            var image = images[index];
            var sign = Mathf.Sign(image.transform.localPosition.x);
            var addon = sign > 0 ? 1 : 0;
            var lnX = (Mathf.Log10(_increase + 0.01f) * 0.1375f)+ 0.05f+ addon;
            var pos = _initialPositions[index] * lnX;
            image.transform.localPosition = Vector3.Lerp(image.transform.localPosition, pos, Time.deltaTime * 20);
        }
    }
    
    public void GameUpdate(float delta)
    {
        // Once the spread has decayed to zero, the images are left where they are and nothing more
        // is done.
        if (_increase <= Mathf.Epsilon)
            return;
        
        // For example, returnSpeed 100 with delta 0.02 lowers the spread by 2 per call.
        _increase = Mathf.MoveTowards(_increase, 0, returnSpeed * delta);
        // OnHit adds its 50 back: here it only lays the images out at the decayed spread.
        _increase -= 50;
        OnHit();
    }
}
