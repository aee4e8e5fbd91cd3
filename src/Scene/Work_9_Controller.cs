/*
 * Runs the Work_9 scene: base setup, SetGainMoney(9), the Work_9 animation, then the delayed money
 * gain.
 */
using Pet.Animation;
using UnityEngine;

namespace Pet.Scene
{
    public class Work_9_Controller : SceneBase
    {
        public Work_9_Controller() { }

        public override void Play(Monster monster)
        {
            base.Play(monster);

            SetGainMoney(9);
            monsterAnimationManager.PlayAnimation(AnimationService.Work_9, false);
            DelayGainMoney();
        }
    }
}
