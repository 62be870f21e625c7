/*
 * Spawns currency pieces that wait at their spawn point, then accelerate towards their currency's
 * on-screen counter while spinning and shrinking, crediting the counter one unit each on arrival.
 * The public Spawn overloads turn a spawn region and a camera into a position generator for Flock.
 * The region is the whole viewport, a RectTransform's viewport bounds or a screen point. Flock
 * builds the pieces through Create and staggers their start delays. Each piece's Update counts
 * down in UpdateMove, flies in UpdateFlying, and on arrival Die takes it out of the flock list it
 * shares with its siblings. The two AnimateSpawn methods are a separate tween-driven path that
 * credits the counter in OnFinishUISpawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class FlyingCurrency : MonoBehaviour
{
    public const float FLY_CAM_Z_DISTANCE_UI = 27.0f;
    [SerializeField] public GameObject trail;
    /// <summary>
    /// Shared by all pieces: Flock raises it once per flock, and Die lowers it when a flock's
    /// shared list becomes empty.
    /// </summary>
    protected static int activeFlocks = 0;
    public bool flying;
    public float flyAcceleration;
    /// <summary>
    /// Starts at zero, so a piece's first flying frame does not move it; UpdateFlying then raises
    /// it by flyAcceleration per second.
    /// </summary>
    protected float flySpeed; //current speed of the travelling particle
    protected Vector3 targetFlyPosition; //the fly-to location, where the target is
    protected Vector3 originalScale;

    protected Camera cam;
    protected float flyCamZDistance;
    protected bool last; //is this the last particle from the emitter?
    protected List<FlyingCurrency> flock;

    protected float rotDirection;
    protected float rotSpeedY;
    protected float rotSpeedZ;
    protected float rotY;
    protected float rotZ;

    protected UICurrencies.Types currency;
    /// <summary>
    /// Only decremented here, on arrival; the counter is credited through OnReachUI with a fixed 1
    /// per piece.
    /// </summary>
    [NonSerialized] public int rewardAmount;
    public Action<int> OnReachUI;
    public Action<Vector3> OnComplete;
    public Transform visual;

    protected Vector2 offset;
    protected Vector3 viewportFlyLocation;
    protected float delay; //seconds left before the flight starts

    protected static UICurrency GetCurrencyReference(UICurrencies.Types currency)
    {
        return The.Currency.GetCurrency(currency);
    }

    protected static GameObject GetPrefab(UICurrencies.Types currency)
    {
        return GetCurrencyReference(currency).prefab;
    }

    /// <summary>
    /// Scatters the pieces over the whole viewport, from (0,0) to (1,1), at depth zPos in front of
    /// the main camera.
    /// </summary>
    public static void Spawn(UICurrencies.Types currency, int amount, int maxVisual = 100, float zPos = 10.0f,
        float totalDelay = 1, float flightAccel = 1f)
    {
        Camera cam = Camera.main;
        // Makes the camera derive its view matrix from its transform again before viewport points
        // are converted.
        cam.ResetWorldToCameraMatrix();
        Vector2 viewportMin = Vector2.zero;
        Vector2 viewportMax = Vector2.one;
        Spawn(currency, amount, viewportMin, viewportMax, zPos, cam, totalDelay, flightAccel);
    }

    //	Spawns number of particles within given bounding box
    public static void Spawn(UICurrencies.Types currency, int amount, RectTransform inRect, int maxVisual = 100,
        float zPos = -1f, float totalDelay = 1, bool inbounds = false, float scale = 1f, string layer = "UI",
        Camera camera = null, Action<Vector3> onComplete = null)
    {
        // -1 is a sentinel meaning the UI depth constant; other negative values pass through
        // unchanged.
        if (zPos == -1f) zPos = FLY_CAM_Z_DISTANCE_UI; //default z is used

        // The rect's local min and max corners are taken to world space and then to viewport
        // space, so pieces land inside the rect as the main camera sees it.
        Vector2 viewportMin = Camera.main.WorldToViewportPoint(inRect.TransformPoint(inRect.rect.min));
        Vector2 viewportMax = Camera.main.WorldToViewportPoint(inRect.TransformPoint(inRect.rect.max));


        Spawn(currency, amount, viewportMin, viewportMax, zPos, camera != null ? camera : Camera.main,
            totalDelay, 1, scale, layer, onComplete);
    }

    public static void Spawn(UICurrencies.Types currency, int amount, Vector3 screenPos, Camera camera = null,
        Action<Vector3> onComplete = null, int maxVisual = 100, float zPos = -1f,
        float totalDelay = 1, float scale = 1f, string layer = "UI", float maxRng = 1, float animateToScale = 1.5f)
    {
        if (zPos == -1f) zPos = FLY_CAM_Z_DISTANCE_UI; //default z is used
        Spawn(currency, amount, screenPos, camera != null ? camera : Camera.main, zPos,
            GetPrefab(currency), totalDelay, 1, scale, layer, onComplete, animateToScale, maxRng);
    }

    //	Spawns amount pieces at random viewport points between viewportMin and viewportMax, zPos in front of
    //	cam; they fly to the currency's counter
    private static void Spawn(UICurrencies.Types currency, int amount, Vector2 viewportMin, Vector2 viewportMax,
        float zPos, Camera cam, float totalDelay, float flightAccel, float scale = 1f, string layer = "UI",
        Action<Vector3> onComplete = null)
    {
        // The lambda runs once per piece, so each piece gets its own random viewport point; z is
        // the distance from the camera.
        Flock(currency, amount, () => cam.ViewportToWorldPoint(new Vector3(Random.Range(viewportMin.x, viewportMax.x),
                Random.Range(viewportMin.y, viewportMax.y), zPos)),
            cam, GetPrefab(currency), zPos, totalDelay, flightAccel, scale, layer, onComplete);
    }

    //	Spawns amount pieces around screenPos (maxRng world units apart); they fly to the currency's counter
    private static void Spawn(UICurrencies.Types currency, int amount, Vector3 screenPos, Camera cam, float zPos,
        GameObject prefab, float totalDelay, float flightAccel, float scale, string layer, Action<Vector3> onComplete,
        float animateToScale, float maxRng)
    {
        // Every piece starts at the same screen point and is pushed up to maxRng world units away
        // in a random 3D direction.
        Flock(currency, amount, () => cam.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, zPos)) + Random.insideUnitSphere * maxRng,
            cam, prefab, zPos, totalDelay, flightAccel, scale, layer, onComplete);
    }

    //	amount pieces, each at a point of position(), set off one after another over totalDelay; the last one to set
    //	off reports the flock's completion
    private static void Flock(UICurrencies.Types currency, int amount, Func<Vector3> position, Camera cam,
        GameObject prefab, float zPos, float totalDelay, float flightAccel, float scale, string layer,
        Action<Vector3> onComplete)
    {
        var newFlock = new List<FlyingCurrency>();
        // Counted before the loop, so it also rises when amount is 0.
        activeFlocks++;
        for (int i = 0; i < amount; i++)
        {
            FlyingCurrency piece = Create(currency, position(), cam, prefab, zPos, scale, layer, newFlock);
            piece.flyAcceleration = flightAccel;
            // Spreads set-off times evenly over totalDelay; for amount 4 and totalDelay 1 the
            // delays are 0, 0.25, 0.5 and 0.75, so the last index leaves last.
            piece.delay = totalDelay * i / amount;
        }

        // Guards the index below; with no pieces, onComplete is never called.
        if (amount > 0)
        {
            newFlock[amount - 1].last = true;
            newFlock[amount - 1].OnComplete = onComplete;
        }
    }

    private static FlyingCurrency Create(UICurrencies.Types currency, Vector3 position, Camera cam, GameObject prefab,
        float zPos, float scale, string layer, List<FlyingCurrency> flock)
    {
        // Awake has already run by the time this returns, so it saw the prefab's flyAcceleration,
        // not the value Flock sets afterwards.
        FlyingCurrency piece = Instantiate(prefab, position, Quaternion.identity).GetComponent<FlyingCurrency>();
        UICurrency counter = GetCurrencyReference(currency);
        piece.currency = currency;
        piece.cam = cam;
        piece.flyCamZDistance = zPos;
        // On a screen-space overlay canvas the counter stands at a screen point, elsewhere at a world point.
        piece.viewportFlyLocation = counter.GetComponentInParent<Canvas>().renderMode == RenderMode.ScreenSpaceOverlay
            ? cam.ScreenToViewportPoint(counter.GetReferencePos())
            : cam.WorldToViewportPoint(counter.GetReferencePos());
        // Arrival and OnFinishUISpawn both pass 1, so each piece adds one unit to the counter.
        piece.OnReachUI = counter.Add;
        piece.SetTargetScale(scale);
        // Read after SetTargetScale, so the flight shrinks the piece towards half of its spawn
        // scale.
        piece.originalScale = piece.transform.localScale;
        piece.gameObject.layer = LayerMask.NameToLayer(layer);
        // The same list object is handed to every piece of one flock; Die relies on that to detect
        // the flock's end.
        piece.flock = flock;
        flock.Add(piece);
        return piece;
    }

    protected void Awake()
    {
        flyCamZDistance = FLY_CAM_Z_DISTANCE_UI;
        // The int overloads are used, so angles are whole numbers 0 to 359 and spin speeds 200 to
        // 599 degrees per second.
        rotY = Random.Range(0, 360);
        rotZ = Random.Range(0, 360);
        rotSpeedY = Random.Range(200, 600);
        rotSpeedZ = Random.Range(200, 600);
        // Random.Range(0, 2) yields 0 or 1, a coin flip between the two signs.
        rotDirection = Random.Range(0, 2) == 0 ? -flyAcceleration : flyAcceleration;
    }

    public void SetTargetScale(float scale = 1f)
    {
        transform.localScale = Vector3.one * scale;
    }

    // Update is called once per frame
    protected void Update()
    {
        //Preprocessing - set target position
        if (cam != null)
            targetFlyPosition =
                cam.ViewportToWorldPoint(new Vector3(viewportFlyLocation.x, viewportFlyLocation.y, flyCamZDistance));
        else
            Debug.LogError(
                "<color=red> Camera reference is null, target flies to an incorrect location </color>");

        //Processing
        if (flying)
            UpdateFlying();
        else
            UpdateMove();
    }

    private void UpdateFlying()
    {
        // Subtracting 360 keeps the angles bounded.
        if (rotY > 360) rotY -= 360;

        if (rotZ > 360) rotZ -= 360;

        rotY += rotSpeedY * Time.deltaTime;
        rotZ += rotSpeedZ * Time.deltaTime;
        if (visual) visual.localRotation = Quaternion.Euler(0, rotY, rotZ);
        // MoveTowards never overshoots, so a fast piece stops exactly on the target rather than
        // passing it.
        transform.position = Vector3.MoveTowards(transform.position, targetFlyPosition, flySpeed * Time.deltaTime);
        // Shrinks at a tenth of the flight speed; at speed 2 that is 0.2 scale units per second.
        transform.localScale =
            Vector3.MoveTowards(transform.localScale, originalScale * 0.5f, flySpeed * Time.deltaTime * 0.1f);
        //Get direction towards target
        var toPosition = targetFlyPosition - transform.position;

        //Get distance between current position and target
        var dist = toPosition.magnitude;

        // Speed grows linearly: with flyAcceleration 1, a piece flying for 2 seconds moves at 2
        // units per second.
        flySpeed += Time.deltaTime * flyAcceleration; //accelerate towards target
        // Arrival is checked against the distance before this frame's acceleration, with a 0.4
        // world-unit tolerance.
        if (dist < 0.4f)
        {
            rewardAmount--;
            OnReachedUI();
            flying = false;
            Die();
        }
    }

    /// <summary>
    /// Before its flight a piece waits out its delay where it was spawned, then sets off.
    /// </summary>
    private void UpdateMove()
    {
        delay -= Time.deltaTime;
        if (delay <= 0)
            flying = true;
    }

    /// <summary>
    /// Removes the piece; the flock ends with its last piece, and the last to set off reports
    /// completion.
    /// </summary>
    private void Die()
    {
        // Once emptied, the list has no pieces left, so the decrement below happens once per
        // flock.
        flock.Remove(this);
        if (flock.Count == 0)
            activeFlocks--;
        if (last)
            OnComplete?.Invoke(transform.position);
        Destroy(gameObject);
    }

    private void OnReachedUI()
    {
        The.UISounds.countCashOnCounter.Play();
        OnReachUI?.Invoke(1);
    }

    public void AnimateSpawnUI()
    {
        StartCoroutine(_AnimateSpawnUI());
        return;

        IEnumerator _AnimateSpawnUI()
        {
            var xRot = Random.value * 360;
            var yRot = Random.value * 360;
            // Above 180 degrees the piece drifts 100 units right of where it started, otherwise
            // 100 units left.
            var destination = xRot >= 180
                ? new Vector3(transform.position.x + 100, transform.position.y)
                : new Vector3(transform.position.x - 100, transform.position.y);
            visual.localRotation = Quaternion.Euler(xRot, 0, 0);
            visual.localRotation = Quaternion.Euler(xRot, yRot, 0);
            yield return null;

            transform.rotation = Quaternion.Euler(0, 0, 0);
            // Nudges halfway towards the destination; destination was computed from the un-nudged
            // position, so the tween covers the remaining 50 units.
            transform.position = transform.position + new Vector3(xRot >= 180 ? 50f : -50f, 0);
            transform.DOMove(destination, 1f).SetEase(Ease.InOutElastic);
            visual.DOLocalRotate(new Vector3(Random.value * 360, Random.value * 360), 1f).SetEase(Ease.Linear);
            yield return null;
        }
    }

    public void AnimateSpawnUIInRect(float animateTo = 1.5f)
    {
        StartCoroutine(_AnimateSpawnUIInRect());
        return;

        IEnumerator _AnimateSpawnUIInRect()
        {
            var xRot = Random.value * 360;
            var yRot = Random.value * 360;
            // x is an absolute position from 480 to 720, while y is 100 to 300 below the current
            // position.
            var destination =
                new Vector3(Random.value * 240f + 480, transform.position.y - (Random.value * 200 + 100));
            visual.localRotation = Quaternion.Euler(xRot, 0, 0);
            visual.localRotation = Quaternion.Euler(xRot, yRot, 0);
            yield return null;

            // x offset from -150 to 150, y offset from 0 to 100.
            var random = new Vector3(Random.value * 300f - 150f, Random.value * 100f);
            transform.position = transform.position + random;
            // A short rise of up to 0.2 seconds to a point offset by random a second time and
            // lifted 100 units, then a 0.6 second move to destination.
            transform.DOMove(transform.position + (Vector3.up * 100f) + random, Random.Range(0f, 0.2f)).OnComplete(
                () => transform.DOMove(destination, 0.6f)
            );
            visual.DOLocalRotate(new Vector3(Random.value * 360, Random.value * 360), 0.6f);
            transform.DOScale(animateTo, 0.6f).SetEase(Ease.OutQuad);
            yield return new WaitForSeconds(0.55f);
            // Starts after 0.55 seconds, near the end of the grow tween, and shrinks to 0.2 over
            // 0.25 seconds before the piece is credited.
            transform.DOScale(0.2f, 0.25f).SetEase(Ease.OutQuad).OnComplete(OnFinishUISpawn);
            yield return null;
        }
    }

    private void OnFinishUISpawn()
    {
        The.UISounds.spawnCash.Play();
        // Runs for every piece that finishes this path, not only the last one, and the piece is
        // not destroyed here.
        OnReachUI?.Invoke(1);
        OnComplete?.Invoke(transform.position);
    }
}
