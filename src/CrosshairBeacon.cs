/*
 * Makes the crosshair pulse whenever a living Boss is created, and stops when the component is
 * disabled. On enable it subscribes to GameEvents.onActorCreated. On each qualifying actor it
 * replaces any running DOTween sequence with one that tints the mid image white and fades the
 * other image to 0.75 alpha, with looping yoyo tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening; 

public class CrosshairBeacon : MonoBehaviour
{
    public Image fadeable;
    public Image mid;
    public float duration;
    public float delay;


    private Sequence sequence;
    private System.Action<Actor> onActorCreated;
    private void OnEnable()
    {
        // The lambda is kept in a field so that OnDisable can unsubscribe this same delegate
        // instance.
        GameEvents.onActorCreated += onActorCreated = actor =>
        {
            if (!(actor is Boss) || !actor.IsAlive())
                return;
            
            // Killing the earlier sequence stops a second boss from stacking another pulse on the
            // same images.
            sequence?.Kill();
            sequence = DOTween.Sequence();
            var p1 = mid.DOColor(Color.white, duration / 2f);
            var p2 = fadeable.DOFade(0.75f, duration);
            
            sequence.Insert(0, p1);
            sequence.Insert(0, p2);
            sequence.Insert(0 + (delay / 2f), p1.SetLoops(-1, LoopType.Yoyo));
            sequence.Insert(0 + (delay / 2f), p2.SetLoops(-1, LoopType.Yoyo));
            sequence.Insert(0 + delay, p2.SetLoops(-1, LoopType.Yoyo));
        };
    }

    private void OnDisable()
    {
        GameEvents.onActorCreated -= onActorCreated;
        sequence?.Kill();
    }
}
