/*
 * Runs the Work_5 scene: it lowers the chair's draw order by 400, turns the monster 180 degrees
 * about Y so it faces the other way, plays Work_5 and schedules the money gain.
 */
using Pet.Animation;
using UnityEngine;

namespace Pet.Scene
{
    public class Work_5_Controller : SceneBase
    {
        public SpriteRenderer spriteChair;

        public Work_5_Controller() { }

        public override void Play(Monster monster)
        {
            base.Play(monster);

            SetGainMoney(5);
            spriteChair.sortingOrder -= 400;
            this.monster.transform.localRotation = Quaternion.Euler(0, 180, 0);
            monsterAnimationManager.PlayAnimation(AnimationService.Work_5, false);
            DelayGainMoney();
        }
    }
}
