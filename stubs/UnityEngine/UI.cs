// Part of a plain stand-in for the Unity engine (see README): the UI controls that the scripts in
// src/ use, as plain state; the host sets what a user would.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    /// <summary>The value is held within minValue and maxValue, 0 and 1 until set.</summary>
    public class Slider : Behaviour
    {
        float min, max = 1f, current;
        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Math.Max(min, Math.Min(value, max)); }
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}
