/*
 * A single item in the strip that decides, on its first drag movement, whether the gesture scrolls
 * the strip or picks the item. Mostly horizontal drags are forwarded to the parent ScrollRect.
 * Mostly vertical drags call onSelected once with the item's ID and are not passed to the strip's
 * OnDrag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using EvtaRio.Library;
using Pet.Data;

namespace Pet.UI
{
    /// <summary>
    /// ª««~UI
    /// </summary>
    public class ItemUI : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        #region ª«¥ó
        public Image imgIcon;
        #endregion
        /// <summary>
        /// Ä²¸o¥uÆ[
        /// </summary>
        public System.Action<int> onSelected;

        private int id;
        private bool isScroll;
        private bool isChecked;
        private Vector3 tempBeginPosition;



        private ScrollRect scrollParent;

        public void Init(int id, int textID, Sprite spriteIcon, ScrollRect scrollParent)
        {
            this.id = id;
            imgIcon.sprite = spriteIcon;
            imgIcon.SetNativeSize();
            // Scales the icon so its longer side becomes 160. A 320 by 80 sprite gets factor 0.5
            // and ends at 160 by 40.
            float amount = 160 / (System.Math.Max(imgIcon.rectTransform.sizeDelta.x, imgIcon.rectTransform.sizeDelta.y));
            imgIcon.rectTransform.sizeDelta *= amount;
            this.scrollParent = scrollParent;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            tempBeginPosition = eventData.position;
            // Clearing the flag makes the next OnDrag decide the direction anew for this gesture.
            isChecked = false;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Forwarded before the direction is known, so the strip gets the start of every drag.
            scrollParent.OnBeginDrag(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (isChecked == false)
            {
                float offsetX = tempBeginPosition.x - eventData.position.x;
                float offsetY = tempBeginPosition.y - eventData.position.y;
                offsetX = offsetX < 0 ? -offsetX : offsetX;
                offsetY = offsetY < 0 ? -offsetY : offsetY;
                // Ties count as scroll. Example: a move of 30 across and 10 down scrolls, while 5
                // across and 20 up selects.
                isScroll = offsetX >= offsetY ? true : false;
                isChecked = true;

                if (onSelected != null && isScroll == false)
                {
                    onSelected(id);
                }
            }
            if (isScroll)
            {
                scrollParent.OnDrag(eventData);
            }
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            // The strip got the begin of every drag, the selecting ones too, so it gets every end.
            scrollParent.OnEndDrag(eventData);
        }
    }
}
