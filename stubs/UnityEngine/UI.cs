// Stand-in for the Unity engine's UI: Text, Image, Button, InputField, ScrollRect and
// GridLayoutGroup, with the members the game's scripts use. Nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        /// <summary>Sizes the rect to the sprite's own size.</summary>
        public void SetNativeSize()
        {
            if (m_Sprite != null && rectTransform != null) rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
        }
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
    }

    public class InputField : MonoBehaviour
    {
        [SerializeField] string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector2 dragStart;
        Vector2 contentStart;
        Vector2 prevPosition;
        Vector2 prevSize;

        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        float Range
        {
            get
            {
                RectTransform view = transform as RectTransform;
                return content.sizeDelta.x - (view == null ? 0f : view.sizeDelta.x);
            }
        }

        /// <summary>0 at the start of the strip, 1 at its end.</summary>
        public Vector2 normalizedPosition
        {
            // Only the horizontal axis counts: the vertical value is always 0 here, unlike Unity's
            // ScrollRect, which works out both axes.
            get { return new Vector2(Range <= 0f ? 0f : Mathf.Clamp01(-content.anchoredPosition.x / Range), 0f); }
        }

        /// <summary>Once a frame, when the content moved or changed its size since the last one, as the engine does.</summary>
        void Update()
        {
            if (content == null || (content.anchoredPosition == prevPosition && content.sizeDelta == prevSize)) return;
            prevPosition = content.anchoredPosition;
            prevSize = content.sizeDelta;
            onValueChanged.Invoke(normalizedPosition);
        }

        public void StopMovement() { }

        public void OnBeginDrag(PointerEventData eventData)
        {
            dragStart = eventData.position;
            contentStart = content.anchoredPosition;
        }

        public void OnDrag(PointerEventData eventData)
        {
            float x = Mathf.Clamp(contentStart.x + eventData.position.x - dragStart.x, -Mathf.Max(Range, 0f), 0f);
            content.anchoredPosition = new Vector2(x, content.anchoredPosition.y);
        }

        public void OnEndDrag(PointerEventData eventData) { }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(160f, 160f);
        public Vector2 spacing = new Vector2(10f, 10f);

        /// <summary>The width the cells need in one row.</summary>
        public float preferredWidth
        {
            get
            {
                int count = transform.childCount;
                // Counts every child, active or not, as one row without padding; Unity's layout
                // groups leave out inactive children and add padding.
                return count == 0 ? 0f : count * cellSize.x + (count - 1) * spacing.x;
            }
        }
    }
}
