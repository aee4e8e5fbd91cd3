/*
 * Gives a UI object a button animation. Awake adds an Animator and loads a shared controller from
 * Resources. Start wraps all existing children in a new AnimationSpace child and then plays the
 * state named after effectType. Pointer enter jumps to the ButtonDefault state, and pointer exit
 * replays the chosen effect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Pet.Effect
{
    public class ButtonEffect : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        public enum ButtonEffectType
        {
            Default,
            Shake,
            Scale,
        }

        const string BUTTON_ANIMATOR_PATH = "Animations/UI/ButtonAnimator";

        Animator animatorThis;
        public ButtonEffectType effectType = ButtonEffectType.Default;

        void Awake()
        {
            animatorThis = gameObject.AddComponent<Animator>();
            animatorThis.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>(BUTTON_ANIMATOR_PATH);
        }

        void Start()
        {
            GameObject areaAnimation = new GameObject("AnimationSpace");
            areaAnimation.AddComponent<RectTransform>();
            areaAnimation.transform.SetParent(transform, false);

            //將父物件區域動畫所有的子物件整理到子區域裡
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i) == areaAnimation.transform)
                {
                    continue;
                }
                transform.GetChild(i).SetParent(areaAnimation.transform, false);
                i--;
            }

            PlayAnimation();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            animatorThis.Play("ButtonDefault", 0, 0f);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            PlayAnimation();
        }

        public void PlayAnimation()
        {
            // Toggling the object restarts the animator, so the chosen state is played after it,
            // from frame 0.
            gameObject.SetActive(false);
            gameObject.SetActive(true);

            // The state name is built from the enum, so Shake plays ButtonShake. The controller
            // must contain states with these exact names.
            animatorThis.Play("Button" + effectType.ToString(), 0, 0f);
        }
    }
}
