// Stand-in for the Unity engine: UnityEngine.UI components, UnityEngine.EventSystems and UnityEngine.Events as state holders that draw nothing.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class PointerEventData
    {
        public Vector2 position { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
        public Material material { get; set; }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        /// <summary>
        /// Stored as given; Unity's Image clamps fillAmount to [0, 1].
        /// </summary>
        public float fillAmount { get; set; } = 1f;
        public bool preserveAspect { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color highlightedColor { get; set; }
        public Color disabledColor { get; set; }
        internal static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = new Color(1f, 1f, 1f, 1f),
            highlightedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f),
            disabledColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5019608f),
        };
    }

    public class Selectable : UIBehaviour
    {
        Image _image;
        public bool interactable { get; set; } = true;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        // The target graphic; unset, the Image on the same object (as the editor sets it up).
        public Image image { get => _image != null ? _image : GetComponent<Image>(); set => _image = value; }
    }

    // onClick is wired in scenes that are not here: the host calls the handler (by SendMessage).
    public class Button : Selectable { }

    public class Slider : Selectable
    {
        float _value;
        /// <summary>
        /// Clamped to a fixed 0..1, since this stub has no minValue or maxValue; Unity clamps to
        /// the slider's own range, which is 0..1 only by default.
        /// </summary>
        public float value { get => _value; set => _value = Mathf.Clamp(value, 0f, 1f); }
    }

    // Setting text shows it in its text component (the Text child the Inspector names).
    public class InputField : Selectable
    {
        string _text = "";
        public Text textComponent { get; set; }
        public string text { get => _text; set { _text = value; if (textComponent != null) textComponent.text = value; } }
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// Only stored, with no clamp; Unity derives this value from the content and viewport
        /// bounds and moves the content when it is set.
        /// </summary>
        public float horizontalNormalizedPosition { get; set; }
    }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
    }

    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
    }

    public class Outline : Shadow { }
}
