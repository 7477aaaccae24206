// Stand-in for the Unity engine: UI (Graphic, Image, Text, Button, Slider, ...), UnityEvents and Sprite.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float v;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float value
        {
            get { return v; }
            // No clamping takes place here, so any value is stored and passed to the listeners.
            // Unity's Slider clamps value to minValue and maxValue first, which is 0 to 1 by
            // default.
            set { if (v == value) return; v = value; onValueChanged.Invoke(value); }
        }
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight { get; set; }
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }
}
