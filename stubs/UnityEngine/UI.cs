// Stands in for Unity's engine (see README.md): the UI elements the scripts use, written from their
// calls. They keep their state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }

        /// <summary>
        /// Sizes the element's RectTransform to its sprite.
        /// </summary>
        public void SetNativeSize()
        {
            RectTransform rect = transform as RectTransform;
            if (sprite != null && rect != null)
            {
                rect.sizeDelta = sprite.size;
            }
        }
    }

    public class Slider : Behaviour
    {
        float sliderValue;

        /// <summary>
        /// Kept within 0..1.
        /// </summary>
        public float value
        {
            get { return sliderValue; }
            set { sliderValue = Mathf.Clamp(value, 0f, 1f); }
        }
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text { get; set; }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public List<OptionData> options { get; } = new List<OptionData>();

        public int value { get; set; }
    }
}
