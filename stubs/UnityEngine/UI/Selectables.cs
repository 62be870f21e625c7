// Stand-in for Unity UI (com.unity.ugui), written from this game's calls: Selectable (interactable), Button (onClick),
// Toggle (isOn, onValueChanged) and Slider (range, whole numbers, value, onValueChanged).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        bool _interactable = true;

        public bool interactable { get => _interactable; set => _interactable = value; }

        // Interactable when its own flag and every CanvasGroup above it allow it.
        public virtual bool IsInteractable()
        {
            if (!_interactable) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable) return false;
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get => _onClick; set => _onClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) _onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool _isOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        // Setting a different value fires onValueChanged with it.
        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float _minValue;
        float _maxValue = 1f;
        bool _wholeNumbers;
        float _value;
        public SliderEvent onValueChanged = new SliderEvent();

        // Changing the range or whole numbers re-fits the value, firing onValueChanged if that changes it.
        public float minValue { get => _minValue; set { _minValue = value; Set(_value); } }
        public float maxValue { get => _maxValue; set { _maxValue = value; Set(_value); } }
        public bool wholeNumbers { get => _wholeNumbers; set { _wholeNumbers = value; Set(_value); } }

        // Clamped to the range and, with wholeNumbers, rounded; a change fires onValueChanged.
        public virtual float value { get => _value; set => Set(value); }

        void Set(float input)
        {
            float v = input < _minValue ? _minValue : input > _maxValue ? _maxValue : input;
            if (_wholeNumbers) v = Mathf.Round(v);
            if (v == _value) return;
            _value = v;
            onValueChanged.Invoke(v);
        }
    }
}
