/*
 * Runs the Work_8 scene by moving a hat and a round spade onto the monster's hat and right-hand
 * anchors, hiding the monster's own hat while they are worn. End shows that hat again and returns
 * both objects to this scene before base cleanup.
 */
using Pet.Animation;
using UnityEngine;

namespace Pet.Scene
{
    public class Work_8_Controller : SceneBase
    {
        public Transform transHat;
        public Transform transRoundSpade;

        public Work_8_Controller() { }

        public override void Play(Monster monster)
        {
            base.Play(monster);

            SetGainMoney(8);

            transHat.SetParent(this.monster.partManager.TransHatPosition);
            transRoundSpade.SetParent(this.monster.partManager.TransRightInHandPosition);

            monsterAnimationManager.PlayAnimation(AnimationService.Work_8, false);

            SortingOrderRevert();
            // Set after SortingOrderRevert, so these two renderers end at 240 whatever that call
            // assigns.
            transHat.GetComponent<SpriteRenderer>().sortingOrder = 240;
            transRoundSpade.GetComponent<SpriteRenderer>().sortingOrder = 240;
            this.monster.partManager.HideHat();
            DelayGainMoney();
        }
        protected override void End()
        {
            monster.partManager.EnableHat();
            transHat.SetParent(this.transform);
            transRoundSpade.SetParent(this.transform);
            base.End();
        }
    }
}
