/*
 * A single loading overlay reached through the static Enable and Disable calls. Awake keeps the
 * first instance, destroys later copies and hides the object. Instance is set only when Awake
 * runs, which Unity does only for an active object, so the overlay must start active in the scene.
 */
using UnityEngine;

namespace Pet.UI
{
    public class LoadingUI : MonoBehaviour
    {
        #region ¼Ò¦¡¹ê¨Ò
        private static LoadingUI Instance;
        #endregion

        #region ª«¥ó
        RectTransform rectTransformThis;
        #endregion

        #region ®ÇÃÀªø¥Î¤èªk
        /// <summary>
        /// ¤é°ï¼æ°e·íªø¹C¨¥ ¥Î®É¶¡ð°¥Î¤èªk¥ýÅý¨ä³Ì«á¤@¼h
        /// </summary>
        public static void Enable()
        {
            // Last sibling draws over the other children of the same parent.
            Instance.rectTransformThis.SetAsLastSibling();
            Instance.gameObject.SetActive(true);
        }
        #endregion

        public static void Disable()
        {
            Instance.gameObject.SetActive(false);
        }

        void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(this.gameObject);
            }
            else
            {
                Instance = this;
            }
            gameObject.SetActive(false);
            rectTransformThis = GetComponent<RectTransform>();
        }
    }
}
