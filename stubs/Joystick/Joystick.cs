// Stand-in for the on-screen joystick asset, written from this game's calls: Joystick, the UI stick the mobile
// controls hand to JoystickControls (Horizontal, Vertical, Direction). It takes the UI pointer events that the host's
// feed StandIn.UIInput sends: the input is the pointer's offset from the middle of the stick's background, in
// background radii, clamped to 1 and zero inside the dead zone; the handle is moved to match.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [SerializeField] private float handleRange = 1f;
    [SerializeField] private float deadZone = 0f;
    [SerializeField] protected RectTransform background = null;
    [SerializeField] private RectTransform handle = null;

    private Vector2 input = Vector2.zero;

    public float Horizontal => input.x;
    public float Vertical => input.y;
    public Vector2 Direction => new Vector2(Horizontal, Vertical);

    public virtual void OnPointerDown(PointerEventData eventData) => OnDrag(eventData);

    public void OnDrag(PointerEventData eventData)
    {
        RectTransform area = background != null ? background : transform as RectTransform;
        Vector2 centre = area != null ? ScreenCentre(area) : eventData.pressPosition;
        Vector2 radius = area != null ? Vector2.Scale(area.rect.size * 0.5f, (Vector2)area.lossyScale) : new Vector2(100f, 100f);
        if (radius.x <= 0f || radius.y <= 0f) return;

        Vector2 offset = eventData.position - centre;
        input = new Vector2(offset.x / radius.x, offset.y / radius.y);
        float magnitude = input.magnitude;
        if (magnitude > 1f) input /= magnitude;
        else if (magnitude < deadZone) input = Vector2.zero;

        if (handle != null && area != null)
            handle.anchoredPosition = Vector2.Scale(input, area.rect.size * 0.5f) * handleRange;
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
        if (handle != null) handle.anchoredPosition = Vector2.zero;
    }

    // On a screen-space canvas world x and y are pixels; a world-space canvas is seen through its camera.
    private static Vector2 ScreenCentre(RectTransform rt)
    {
        Rect r = rt.rect;
        Vector3 world = rt.TransformPoint(new Vector3(r.center.x, r.center.y, 0f));
        Canvas canvas = rt.GetComponentInParent<Canvas>();
        if (canvas != null && canvas.renderMode == RenderMode.WorldSpace)
        {
            Camera cam = canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
            if (cam != null) return cam.WorldToScreenPoint(world);
        }
        return new Vector2(world.x, world.y);
    }
}
