// Stand-in for the Unity engine's UI: UnityEngine.UI (Graphic, Text, Image, RawImage, ScrollRect),
// UnityEngine.EventSystems (IPointerDownHandler, PointerEventData) and UnityEngine.Events
// (UnityAction delegates). Nothing is drawn; the host reads the fields.

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        private string content = string.Empty;

        public virtual string text
        {
            get { return content; }
            set { content = value ?? string.Empty; }
        }

        public Font font;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class ScrollRect : UIBehaviour
    {
        /// <summary>
        /// A plain stored number in this stub; Unity's ScrollRect computes it from the content and
        /// viewport bounds and moves the content when it is set.
        /// </summary>
        public float horizontalNormalizedPosition { get; set; }
    }
}
