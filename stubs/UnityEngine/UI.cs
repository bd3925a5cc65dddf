// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.EventSystems) and the
// UnityEngine.Events namespace: the state the scripts set, with nothing drawn.
namespace UnityEngine.UI
{
    /// <summary>Its object is made with a RectTransform: new GameObject(name, typeof(Image)).</summary>
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Button : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
