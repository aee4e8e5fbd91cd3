/*
 * Runs the Work_4 scene: after base setup it lowers the backdrop's draw order, puts the animation
 * object in the monster's left hand, plays Work_4 and schedules the money gain; End moves the
 * object back before base cleanup.
 */
using Pet.Animation;
using UnityEngine;

namespace Pet.Scene
{
    public class Work_4_Controller : SceneBase
    {
        public SpriteRenderer spriteBack;
        public Transform transMonsterAnimationObject;

        public Work_4_Controller() { }

        public override void Play(Monster monster)
        {
            base.Play(monster);

            SetGainMoney(4);
            // Subtracts rather than sets, so every Play on the same object lowers the order by
            // another 400.
            spriteBack.sortingOrder -= 400;
            transMonsterAnimationObject.SetParent(this.monster.partManager.TransLeftInHandPosition);
            monsterAnimationManager.PlayAnimation(AnimationService.Work_4, false);
            DelayGainMoney();
        }
        protected override void End()
        {
            transMonsterAnimationObject.SetParent(this.transform);
            base.End();
        }
    }
}
