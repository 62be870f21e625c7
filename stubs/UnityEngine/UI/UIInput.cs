// Stand-in for Unity UI (com.unity.ugui), written from this game's calls: StandIn.UIInput, the host's feed of UI
// pointer events (what the EventSystem would send when a touch lands on a UI object), and the list of visible texts.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
    // Objects are named by their GameObject's name. Where several active scene objects share the name, one that is
    // visible (see VisibleTexts) is preferred. Like the EventSystem, an event goes to the first object, from the named
    // one up through its parents, that has an enabled handler for it, and to every such handler on that object.
    // As on a device, a press on the UI is also a touch: PointerDown, Drag and PointerUp also press, move and release
    // StandIn.Pointer (from the middle of the object), with StartedOverGui set, which the Pointer keeps until the frame
    // after the release. Click is only the click: no touch.
    public static class UIInput
    {
        static PointerEventData _data;
        static GameObject _pressed;       // the named object of the press being held
        static GameObject _dragReceiver;  // the object that took OnBeginDrag
        static bool _dragged;

        static UIInput()
        {
            Engine.Resetting += () => { _data = null; _pressed = null; _dragReceiver = null; _dragged = false; };
        }

        // A click on the named object's Button (or Toggle): an active, interactable one that a pointer can reach.
        // Sends OnPointerClick, through which the Button invokes onClick. False if there is none.
        public static bool Click(string objectName)
        {
            GameObject target = Find(objectName, go =>
            {
                foreach (Selectable s in go.GetComponents<Selectable>())
                    if (s is IPointerClickHandler && s.IsActive() && s.IsInteractable()) return true;
                return false;
            });
            if (target == null) return false;
            var data = NewData(target);
            data.pressPosition = data.position;
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            return true;
        }

        // Presses the named object: OnPointerDown.
        public static bool PointerDown(string objectName)
        {
            GameObject target = Find(objectName, null);
            if (target == null) return false;
            if (_pressed != null) Release(_pressed);
            _data = NewData(target);
            _data.pressPosition = _data.position;
            _pressed = target;
            _dragReceiver = null;
            _dragged = false;
            Pointer.StartedOverGui = true;
            Pointer.Down(_data.position);
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(_data));
            return true;
        }

        // Releases the press: OnEndDrag if it dragged, OnPointerUp, and OnPointerClick when it was released on the
        // object it pressed without dragging.
        public static bool PointerUp(string objectName)
        {
            GameObject target = string.IsNullOrEmpty(objectName) ? _pressed : Find(objectName, null) ?? _pressed;
            if (target == null) return false;
            Release(target);
            return true;
        }

        // Drags the named object by delta (screen pixels): OnBeginDrag the first time, then OnDrag. On an object that is
        // not being pressed, it is a whole gesture: down, begin drag, drag, end drag, up.
        public static bool Drag(string objectName, Vector2 delta)
        {
            GameObject target = Find(objectName, null);
            if (target == null) return false;
            bool whole = _pressed != target;
            if (whole) PointerDown(objectName);
            if (!_dragged)
            {
                _dragged = true;
                _dragReceiver = Receiver<IDragHandler>(target);
                if (_dragReceiver != null) SendTo<IBeginDragHandler>(_dragReceiver, h => h.OnBeginDrag(_data));
            }
            _data.position += delta;
            _data.delta = delta;
            Pointer.Move(_data.position);
            if (_dragReceiver != null) SendTo<IDragHandler>(_dragReceiver, h => h.OnDrag(_data));
            if (whole) Release(target);
            return true;
        }

        // The text of every Text and TMP_Text that is enabled on an active object under no CanvasGroup with alpha 0
        // and no disabled Canvas.
        public static IEnumerable<string> VisibleTexts()
        {
            var result = new List<string>();
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Graphic g in go.GetComponents<Graphic>())
                {
                    string text = g is Text t ? t.text : g is TMP_Text tmp ? tmp.text : null;
                    if (string.IsNullOrEmpty(text) || !g.enabled || !Visible(go)) continue;
                    result.Add(text);
                }
            }
            return result;
        }

        static void Release(GameObject target)
        {
            var data = _data ?? NewData(target);
            if (_dragged && _dragReceiver != null) SendTo<IEndDragHandler>(_dragReceiver, h => h.OnEndDrag(data));
            Send<IPointerUpHandler>(_pressed ?? target, h => h.OnPointerUp(data));
            if (!_dragged && _pressed == target) Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            _pressed = null;
            _dragReceiver = null;
            _dragged = false;
            Pointer.Up();
        }

        static bool Visible(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                    if (group.enabled && group.alpha <= 0f) return false;
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled) return false;
            }
            return true;
        }

        // A pointer reaches an object when no CanvasGroup above it blocks raycasts off and no Canvas above is disabled.
        static bool Reachable(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                    if (group.enabled && !group.blocksRaycasts) return false;
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled) return false;
            }
            return true;
        }

        static GameObject Find(string objectName, Func<GameObject, bool> accept)
        {
            GameObject hidden = null;
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (go.name != objectName || !go.activeInHierarchy || !Reachable(go)) continue;
                if (accept != null && !accept(go)) continue;
                if (Visible(go)) return go;
                if (hidden == null) hidden = go;
            }
            return hidden;
        }

        static PointerEventData NewData(GameObject target) => new PointerEventData { position = ScreenPosition(target) };

        // The screen point at the middle of the object's rect (or at its position): on a screen-space canvas, world x
        // and y are pixels; a world-space canvas is seen through its camera.
        static Vector2 ScreenPosition(GameObject go)
        {
            Vector3 world = go.transform.position;
            if (go.transform is RectTransform rt)
            {
                Rect r = rt.rect;
                world = rt.TransformPoint(new Vector3(r.center.x, r.center.y, 0f));
            }
            Canvas canvas = go.GetComponentInParent<Canvas>();
            if (canvas != null && canvas.renderMode == RenderMode.WorldSpace)
            {
                Camera cam = canvas.worldCamera != null ? canvas.worldCamera : Camera.main;
                if (cam != null) return cam.WorldToScreenPoint(world);
            }
            return new Vector2(world.x, world.y);
        }

        static GameObject Receiver<T>(GameObject from) where T : class
        {
            for (Transform t = from.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        static void Send<T>(GameObject from, Action<T> call) where T : class
        {
            GameObject receiver = Receiver<T>(from);
            if (receiver != null) SendTo(receiver, call);
        }

        static void SendTo<T>(GameObject receiver, Action<T> call) where T : class
        {
            // As Unity's event system: a handler's exception is logged, and the event goes on.
            foreach (T handler in Handlers<T>(receiver))
                try { call(handler); } catch (Exception e) { Engine.Report(e); }
        }

        static List<T> Handlers<T>(GameObject go) where T : class
        {
            var list = new List<T>();
            foreach (Component c in go.GetComponents<Component>())
            {
                if (!(c is T handler)) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                list.Add(handler);
            }
            return list;
        }
    }
}
