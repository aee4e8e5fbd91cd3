using UnityEngine;
using Pet.Audio;
using Pet.Data;
using Pet.Effect;
using Pet.State;

namespace Pet.Scene
{
    /// <summary>
    /// Base of the game and work scenes: the monster walks to transStartPosition, then Play runs.
    /// </summary>
    public class SceneBase : MonoBehaviour
    {
        /// <summary>
        /// How long a work lasts before it pays, in seconds.
        /// </summary>
        private const float WORK_TIME = 5f;

        public Transform transStartPosition;
        /// <summary>
        /// The play UI hides while a mini-game plays.
        /// </summary>
        public bool isMiniGame;
        public bool isLoadingDone;

        protected Monster monster;
        protected Pet.Animation.AnimationManager monsterAnimationManager;

        /// <summary>
        /// The sprites of the scene as loaded, kept before any prop is handed to the monster.
        /// </summary>
        private SpriteRenderer[] spriteRenderers;
        private int gainMoney;

        void Awake()
        {
            spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        }

        public virtual void Play(Monster monster)
        {
            this.monster = monster;
            monsterAnimationManager = monster.animationManager;
        }

        /// <summary>
        /// The pay is the WorkList Money plus the Income skill's share, e.g. 40 with 0.25 pays 50.
        /// </summary>
        protected void SetGainMoney(int workID)
        {
            int money = WorkListDataManager.Instance.Find(workID).Money;
            gainMoney = money + (int)(money * SkillListDataManager.Instance.GetIncome());
        }

        /// <summary>
        /// After the work's span the coin flies out, and the scene ends.
        /// </summary>
        protected void DelayGainMoney()
        {
            Invoke("GainMoney", WORK_TIME);
        }

        private void GainMoney()
        {
            int money = gainMoney;
            // Paid when the coin lands.
            EffectLoader.Instance.CreateMoney(monster.transform.position, () =>
            {
                PlayerDataDynamic.Instance.IncreaseMoney(money);
                AudioService.PlaySound(AudioLoader.AudioName.Get_Gold);
            });
            End();
        }

        protected virtual void End()
        {
            SceneLoader.Instance.listScenes.Remove(this);
            GameState.ToGamePlayState();
            monster.Idel();
            GetComponent<SceneController>().WindUp();
        }

        /// <summary>
        /// Moves every sprite of the scene as loaded 400 orders back, props held by the monster
        /// included.
        /// </summary>
        protected void SortingOrderRevert()
        {
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
            {
                spriteRenderer.sortingOrder -= 400;
            }
        }
    }
}
