// Stand-in for Unity's UI components (UnityEngine.UI, Canvas, CanvasGroup, SpriteRenderer, Camera)
// and the event system's click handler: they hold what the game sets and show it in the dump.
using System.Globalization;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1;

        internal override string Describe()
        {
            return alpha == 1 ? null : "alpha=" + alpha.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    public sealed class SpriteRenderer : Behaviour
    {
        public Sprite sprite;

        internal override string Describe()
        {
            return "sprite=" + (sprite != null ? sprite.name : "none");
        }
    }

    public sealed class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;
        public Color backgroundColor;

        public static Camera main
        {
            // Returns whichever Camera is found first, whereas Unity's Camera.main is the first
            // enabled camera tagged MainCamera.
            get { return (Camera)FindObjectOfType(typeof(Camera)); }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        protected string Alpha()
        {
            return color.a == 1 ? "" : " a=" + color.a.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;

        internal override string Describe()
        {
            string fill = fillAmount == 1 ? "" : " fill=" + fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
            return "image=" + (sprite != null ? sprite.name : "none") + fill + Alpha();
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture;

        internal override string Describe()
        {
            return "texture=" + (texture != null ? texture.width + "x" + texture.height : "none");
        }
    }

    public class Text : Graphic
    {
        public string text = "";

        internal override string Describe()
        {
            return "text=\"" + text + "\"";
        }
    }

    // A text field; the typed text is set through text.
    public class InputField : Behaviour
    {
        public string text = "";

        internal override string Describe()
        {
            return "input=\"" + text + "\"";
        }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        internal override string Describe()
        {
            return "[button]";
        }
    }

    public class Slider : Behaviour
    {
        private float _value;
        private float _maxValue = 1;

        // As Unity's slider: the value stays within 0..maxValue.
        public float value
        {
            get { return _value; }
            set { _value = System.Math.Clamp(value, 0, _maxValue); }
        }

        public float maxValue
        {
            get { return _maxValue; }
            set
            {
                _maxValue = value;
                _value = System.Math.Clamp(_value, 0, System.Math.Max(0, _maxValue));
            }
        }

        internal override string Describe()
        {
            return "slider=" + _value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + _maxValue.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    public class ScrollRect : Behaviour
    {
        private RectTransform _content;
        public float horizontalNormalizedPosition;

        // The scroll view's content object, "Content" under the scroll view.
        public RectTransform content
        {
            get
            {
                if (_content == null)
                {
                    _content = (RectTransform)transform.Find("Content");
                }
                return _content;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
