/*
 * Plays a pet animation built per body part. Awake gives the Animator an override controller, and
 * PlayAnimation swaps each part's "Default<part>" clip for one loaded from Resources and plays
 * that part on its own layer. Animation names take the form "Type_Suffix", as returned by
 * AnimationService. Three private methods forward to onAnimationEnd, onSendFlyer and onMora when
 * one is set.
 */
using UnityEngine;
using Pet.Data;
using Pet.State;

using EvtaRio.Common;
using Anima2D;
using System;

namespace Pet.Animation
{
    public class AnimationManager : MonoBehaviour
    {
        public Animator animator;
        public Action onAnimationEnd;
        public Action onSendFlyer;
        public Action onMora;

        private string currentPlayAnimation;
        private AnimatorOverrideController animatorOverrideController;

        void Awake()
        {
            // The override controller wraps the assigned controller, so clips can be replaced by
            // state name at run time.
            animatorOverrideController = new AnimatorOverrideController(animator.runtimeAnimatorController);
            animator.runtimeAnimatorController = animatorOverrideController;
        }

        public void PlayAnimation(string animationName, bool isOverride = false)
        {
            
            // Repeating the current name is ignored unless isOverride is set; Rebind then resets
            // the animator before the new clips go in.
            if (currentPlayAnimation == animationName && !isOverride) return;

            currentPlayAnimation = animationName;   
            animator.Rebind();
     
            string[] type = animationName.Split('_');

            int layer = 1;
            foreach (var partName in Enum.GetNames(typeof(Part.PartNames)))
            {
                if(partName == "InHand2"){
                    continue;
                }
                var partNames = (Part.PartNames)System.Enum.Parse(typeof(Part.PartNames), partName);
                // For "Walk_Utility" and part ID 12 this is
                // "Animations/Pet/Utility/Walk/Walk_0012_<part>"; if that clip is missing, the
                // fallback is "Animations/Pet/Utility/Walk/Walk_Utility_<part>". A name without an
                // underscore fails at type[1].
                var animationPath = string.Format("{0}/{1}/{2}/{3}_{4:0000}_{5}", "Animations/Pet", type[1], type[0], type[0], MonsterDataDynamic.Instance.GetPartID(partNames), partName);
                

                // Part Default
                var defaultAnimationName = string.Format("Default{0}", partName);
                var partAnimationClip = Resources.Load<AnimationClip>(animationPath);
                
                if(!partAnimationClip)
                {
                    var animationPath2 = string.Format("{0}/{1}/{2}/{3}_{4}", "Animations/Pet", type[1], type[0], animationName, partName);
                    partAnimationClip = Resources.Load<AnimationClip>(animationPath2);
                }


                // Each part gets the next layer, starting at 1 in enum order; when no clip is
                // found, that layer plays the "Default" state instead.
                animatorOverrideController[defaultAnimationName] = partAnimationClip;
                if(partAnimationClip != null){
                     animator.Play(partName, layer, 0f);
                }else{
                     animator.Play("Default", layer, 0f);
                }
               
                layer++;
            }
            

          
        }

        private void AnimationEnd()
        {
            if (onAnimationEnd != null) onAnimationEnd.Invoke();
        }

        private void SendFlyer()
        {
            if (onSendFlyer != null) onSendFlyer.Invoke();
        }

        private void Mora(){
            if (onMora != null) onMora.Invoke();
        }

    }
}
