/*
 * Runs the Work_6 scene with the animation object parented to the monster's right hand during
 * Play; End parents it back to this scene before base.End, so it does not stay on the monster.
 */
using Pet.Animation;
using UnityEngine;

namespace Pet.Scene
{
    public class Work_6_Controller : SceneBase
    {
        public Transform transMonsterAnimationObject;

        public Work_6_Controller() { }

        public override void Play(Monster monster)
        {
            base.Play(monster);

            SetGainMoney(6);
            transMonsterAnimationObject.SetParent(this.monster.partManager.TransRightHandPosition);
            monsterAnimationManager.PlayAnimation(AnimationService.Work_6, false);
            DelayGainMoney();
        }
        protected override void End()
        {
            transMonsterAnimationObject.SetParent(this.transform);
            base.End();
        }
    }
}
