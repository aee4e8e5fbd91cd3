/*
 * Runs the Work_7 scene: base setup, SetGainMoney(7), the Work_7 animation, then the delayed money
 * gain.
 */
using Pet.Animation;
using UnityEngine;

namespace Pet.Scene
{
    public class Work_7_Controller : SceneBase
    {
        public Work_7_Controller() { }

        public override void Play(Monster monster)
        {
            base.Play(monster);

            SetGainMoney(7);
            monsterAnimationManager.PlayAnimation(AnimationService.Work_7, false);
            DelayGainMoney();
        }
    }
}
