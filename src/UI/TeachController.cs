/*
 * Shows a tutorial hint once per kind. Awake hides the hint when the player's matching flag says
 * it was already seen. Otherwise Start plays the animation, Drag for drags and Touch for the other
 * three kinds, and records the flag. After two seconds a press hides the hint.
 */
using UnityEngine;
using Pet.Data;

namespace Pet.UI
{
    public class TeachController : MonoBehaviour
    {
        public enum TeachType
        {
            Touch,
            Drag,
            Game,
            Work,
        }
        public TeachType teachType;
        public Animator animatorThis;
        /// <summary>
        /// À³©íð¶·­Ôµ¹¹C¨¥¤@ÂI®É¶¡¤~¥i¥H°h¥X
        /// </summary>
        private float nowTime = 0;

        void Awake()
        {
            // Touch maps to the teachEgg flag. A hidden object gets no Start or Update, so a hint
            // already seen is neither replayed nor marked again.
            switch (teachType)
            {                        
                case TeachType.Drag:
                    gameObject.SetActive(!PlayerDataDynamic.Instance.teachDrag);
                    break;
                case TeachType.Game:
                    gameObject.SetActive(!PlayerDataDynamic.Instance.teachGame);
                    break;
                case TeachType.Touch:
                    gameObject.SetActive(!PlayerDataDynamic.Instance.teachEgg);
                    break;
                case TeachType.Work:
                    gameObject.SetActive(!PlayerDataDynamic.Instance.teachWork);
                    break;
            }

        }

        private void Start()
        {
            if(teachType == TeachType.Drag)
            {
                animatorThis.Play("Drag", 0, 0);
            }
            else
            {
                animatorThis.Play("Touch", 0, 0);
            }
            switch (teachType)
            {
                case TeachType.Drag:
                    PlayerDataDynamic.Instance.SetTeachDrag(true);
                    break;
                case TeachType.Game:
                    PlayerDataDynamic.Instance.SetTeachGame(true);
                    break;
                case TeachType.Touch:
                    PlayerDataDynamic.Instance.SetTeachEgg(true);
                    break;
                case TeachType.Work:
                    PlayerDataDynamic.Instance.SetTeachWork(true);
                    break;
            }
        }

        private void Update()
        {
            nowTime += Time.deltaTime;
            // Clicks within the first two seconds are ignored, so the hint cannot be dismissed at
            // once.
            if(nowTime >= 2)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
