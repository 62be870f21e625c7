/*
 * Draws screen-edge pointers toward tracked world objects. Objects arrive through the
 * trackable-created event, and each one with a track icon and a reference not yet tracked gets a
 * clone of the prefab's first child. Every frame, each pointer is rotated by its angle toward
 * screen center, and while its object is outside the visible area it eases toward a corner point
 * near the object's projected position. A pointer whose object reference is gone is destroyed. The
 * main camera is read again when the game reports ready.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class UIObjectIndicator : MonoBehaviour
{
    [SerializeField] private GameObject prefab;
    private GameObject trackerPrefab;
    
    private List<TrackData> _trackables = new List<TrackData>();
    private Vector2 _center;
    private Camera _cam;

    public struct TrackData
    {
        public ITrackable trackable;
        public RectTransform uiTracker;
    }
    
    private void Awake()
    {
        GameEvents.onTrackableCreated += TrackObject;

        _cam = Camera.main;
        // The template is the prefab's first child, not the prefab itself; CreateTrackableUI
        // clones it under this object and switches the clone on.
        trackerPrefab = prefab.transform.GetChild(0).gameObject;
    }

    private void Start()
    {
        // The center is fixed at Start; for example, a 1080x1920 screen gives (540, 960).
        _center = new Vector2(Screen.width / 2f, Screen.height / 2f);
    }

    private void OnEnable()
    {
        GameEvents.onGameReady += Init;
    }

    private void OnDisable()
    {
        GameEvents.onGameReady -= Init;
    }

    /// <summary>
    /// Once the game is ready, the pointers follow the main camera it runs with.
    /// </summary>
    private void Init()
    {
        _cam = Camera.main;
    }
    
    private void TrackObject(ITrackable obj)
    {
        // Duplicates are detected by equal GetReference results. Objects without a track icon get
        // no pointer.
        if (!_trackables.Any(_ => _.trackable.GetReference().Equals(obj.GetReference()))
            && obj.GetTrackIcon() != null)
        {
            Debug.Log($"Tracking : {obj.GetReference()}");
            
            var trackData = new TrackData()
            {
                trackable = obj,
                uiTracker = CreateTrackableUI().GetComponent<RectTransform>()
            };
            _trackables.Add(trackData);
        }
    }

    private GameObject CreateTrackableUI()
    {
        var go = Instantiate(trackerPrefab, transform);
        go.SetActive(true);

        return go;
    }

    private void StopTracking(ITrackable obj)
    {
        // The pointer is matched by the trackable instance it was created for.
        var index = _trackables.FindIndex(_ => _.trackable == obj);
        var ui = _trackables[index];

        _trackables.Remove(ui);
        Destroy(ui.uiTracker.gameObject);
    }

    public void Update()
    {
        // Iterates over a copy because StopTracking removes entries from _trackables during the
        // loop.
        foreach (var t in _trackables.ToList())
        {
            var obj = t.trackable;
            
            var rt = t.uiTracker;
            var angle = Mathf.Atan2(_center.y - rt.position.y, _center.x - rt.position.x);
            
            // The extra -90 degrees turns the pointer a quarter turn after aligning it with the
            // angle toward the center.
            t.uiTracker.rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, transform.forward) 
                                  * Quaternion.Euler(new Vector3(0, 0, -90));


            var worldP = obj.GetReference();
            if (worldP == null)
            {
                StopTracking(obj);
                // After a removal the loop ends, so pointers later in the list are updated on the
                // next frame.
                break;
            }
            
            var pos = _cam.WorldToScreenPoint(worldP.transform.position);
            var offscreen = false;
            var direction = (pos - rt.transform.position).normalized;
            RaycastHit hit;
            
            // The bounds are the screen shrunk by the pointer's size; with a 1080x1920 screen and
            // a 100x100 pointer, x runs from 50 to 1030 and y from 50 to 1870.
            var screenBounds = new Bounds(new Vector3(Screen.width / 2f, Screen.height / 2f), 
                new Vector3(Screen.width - rt.sizeDelta.x, Screen.height - rt.sizeDelta.y));
            offscreen = !screenBounds.Contains(pos);
            if (offscreen)
            {
                // Casts from the pointer toward the object's screen position against a
                // single-layer mask; the corner search below compares its candidates with
                // hit.point.
                Physics.Raycast(rt.position, direction, out hit, Mathf.Infinity, 1 << 23);

                var goal = new List<Vector3>
                {
                    new Vector3(-rt.sizeDelta.x / 2f, -rt.sizeDelta.y / 2f),
                    new Vector3(rt.sizeDelta.x / 2f, -rt.sizeDelta.y / 2f),
                    new Vector3(rt.sizeDelta.x / 2f, rt.sizeDelta.y / 2f),
                    new Vector3(-rt.sizeDelta.x / 2f, rt.sizeDelta.y / 2f),
                };
                Vector3 target = Vector3.zero;
                // Each corner, at half the pointer's half-size from the projected point, that maps
                // onto the pointer's rectangle becomes the target. The search stops at the first
                // one more than 0.1 from the hit point; otherwise the last mapped corner is kept.
                foreach (Vector3 v in goal)
                {
                    Vector3 worldTarget;
                    if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, pos + v * .5f, _cam, out worldTarget))
                    {
                        target = worldTarget;

                        if (Vector3.Distance(hit.point, target) > .1f)
                        {
                            break;
                        }
                    }
                }

                // Moves only part of the way each frame: at 60 fps smoothDeltaTime is about
                // 0.0167, so the pointer covers about 5% of the gap.
                rt.position = Vector3.Lerp(rt.position, target, Time.smoothDeltaTime * 3f);
            }
        }
    }
}
