// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems), not Unity itself: the widgets only hold
// what the game puts in them (text, sprite, bar size, scroll position). See README.md.
namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float size;
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition;

        public void OnBeginDrag(PointerEventData eventData)
        {
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
