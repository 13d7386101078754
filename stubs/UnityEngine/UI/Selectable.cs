// Stands in for Unity's UI controls (Selectable, Button, Toggle, Slider, InputField): Toggle.isOn and
// Slider.value raise onValueChanged when they change. Nothing is drawn and nothing is pressed here:
// the host or a test calls onClick.Invoke() or sets the values.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
    }

    public class Button : Selectable
    {
        // readonly: a copy made by Instantiate starts with no run-time listeners, as in Unity
        readonly ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick => clicked;

        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class Toggle : Selectable
    {
        readonly ToggleEvent changed = new ToggleEvent();
        bool on;

        public ToggleEvent onValueChanged => changed;

        /// <summary>Setting a different value raises onValueChanged with it.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                changed.Invoke(on);
            }
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }
    }

    public class Slider : Selectable
    {
        readonly SliderEvent changed = new SliderEvent();
        float max = 1f;
        bool whole;
        float current;

        public SliderEvent onValueChanged => changed;

        public float maxValue
        {
            get { return max; }
            set
            {
                if (max == value)
                    return;
                max = value;
                Set(current);
            }
        }

        public bool wholeNumbers
        {
            get { return whole; }
            set
            {
                if (whole == value)
                    return;
                whole = value;
                Set(current);
            }
        }

        /// <summary>Kept within 0..maxValue (rounded with wholeNumbers); a change raises onValueChanged.</summary>
        public float value
        {
            get { return whole ? (float)Math.Round(current) : current; }
            set { Set(value); }
        }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, 0f, max);
            if (whole)
                v = (float)Math.Round(v);
            if (current == v)
                return;
            current = v;
            changed.Invoke(v);
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }
    }

    public class InputField : Selectable
    {
        string typed = "";

        /// <summary>Null is kept as the empty string, as Unity does.</summary>
        public string text
        {
            get { return typed; }
            set { typed = value ?? ""; }
        }
    }
}
