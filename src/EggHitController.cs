/*
 * Handles a click on one egg part. It plays a hit animation chosen from the object name, sprays
 * shell pieces at this position and calls onHit, which Egg sets to OnHitEgg. OnMouseDown fires
 * only on objects with a collider.
 */
using System;
using UnityEngine;
using Pet.Audio;

namespace Pet
{
    /// <summary>
    /// 蛋的敲擊控制
    /// </summary>
    public class EggHitController : MonoBehaviour
    {
        public Animator animatorEgg;
        public EggEffectController eggEffectController;
        public Action onHit;

        void OnMouseDown()
        {
            // Checks run in order from 1 to 6, and the first digit found wins, so a name like
            // Part16 plays EggHit_1. Names with none of these digits fall back to EggHit.
            if (name.Contains("1"))
            {
                animatorEgg.Play("EggHit_1", 0, 0f);
            }
            else if (name.Contains("2"))
            {
                animatorEgg.Play("EggHit_2", 0, 0f);
            }
            else if (name.Contains("3"))
            {
                animatorEgg.Play("EggHit_3", 0, 0f);
            }
            else if (name.Contains("4"))
            {
                animatorEgg.Play("EggHit_4", 0, 0f);
            }
            else if (name.Contains("5"))
            {
                animatorEgg.Play("EggHit_5", 0, 0f);
            }
            else if (name.Contains("6"))
            {
                animatorEgg.Play("EggHit_6", 0, 0f);
            }
            else
            {
                animatorEgg.Play("EggHit", 0, 0f);
            }

            eggEffectController.PlayHitEffect(transform.position);

            if (onHit != null)
            {
                onHit();
            }
        }
    }
}
