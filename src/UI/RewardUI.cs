/*
 * Grants a coin reward and counts it out on screen. Init picks the amount by reward type, rounds
 * it to a multiple of ten equal steps, credits it through IncreaseReward and shows it. OnClickOK
 * then starts Play, which hands one step to moneyCreateBlock every 0.1 seconds and lowers the
 * shown number. When the number reaches zero, the window destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using Pet.Data;
using Pet.Effect;
using Pet.Event;
using EvtaRio.Library;

namespace Pet.UI
{
    /// <summary>
    /// ¿ú¶iªù³q»{
    /// </summary>
    public class RewardUI : MonoBehaviour
    {
        #region ª«¥ó
        public Text textAmount;
        public MoneyCreateBlock moneyCreateBlock;
        #endregion

        /// <summary>
        /// Total
        /// </summary>
        private int amount;
        /// <summary>
        /// ¨C¦¸°Ê§@¼Ó¥[ªº¼Æ¶q
        /// </summary>
        private int money;

        /// <summary>
        /// rewardType
        /// 0¡Ctype=0®É¥Î¨£§i¨t­µ¡F
        /// 1¡Ctype=1®É¥ÎFB¤Àèý¾÷¨t­µ
        /// 2¡Gª÷¿ú¶RIAP
        /// </summary>
        public void Init(int rewardType, int IAPCoin = 0)
        {
            if (rewardType == 0)
            {
                // Stores the time of this reward before rolling the amount.
                MonsterDataDynamic.Instance.SetADTime(System.DateTime.Now.TotalSeconds());
                int minAmount = StaticBase<string, ConfigData, ConfigDataManager>.Instance.Find("AD_Reward_Min").Value.ToInt();
                int maxAmount = StaticBase<string, ConfigData, ConfigDataManager>.Instance.Find("AD_Reward_Max").Value.ToInt();
                // Unity's integer Random.Range excludes the maximum, so min 100 and max 200 give
                // 100 to 199.
                amount = UnityEngine.Random.Range(minAmount, maxAmount);
            }
            else if(rewardType == 1)
            {
                // Once the fb counter reaches the AD_Reward_Amount config value, the window closes
                // at once and grants nothing. Otherwise the counter goes up by one with each
                // reward.
                if(PlayerDataDynamic.Instance.fb >= StaticBase<string, ConfigData, ConfigDataManager>.Instance.Find("AD_Reward_Amount").Value.ToInt())
                {
                    Destroy(this.gameObject);
                    return;
                }
                else
                {
                    int minAmount = StaticBase<string, ConfigData, ConfigDataManager>.Instance.Find("FB_Reward_Min").Value.ToInt();
                    int maxAmount = StaticBase<string, ConfigData, ConfigDataManager>.Instance.Find("FB_Reward_Max").Value.ToInt();
                    amount = UnityEngine.Random.Range(minAmount, maxAmount);
                    PlayerDataDynamic.Instance.IncreaseFB(1);
                }
            }
            else
            {
                // Type 2 comes from IAPUI after a purchase. The coin count is passed in, and this
                // branch also sets the buy state.
                PlayerDataDynamic.Instance.SetBuyADState(true);
                amount = IAPCoin;
            }

            // The payout goes out in 10 steps. The amount is rounded up to a multiple of the step,
            // e.g. 95 gives step 9 and a total of 99. Amounts under 10 go out a coin a step.
            money = Mathf.Max(1, amount / 10);
            if (amount % money != 0)
            {
                amount += (money - amount % money);
            }

            // The full rounded total is credited here, before any step of Play runs.
            PlayerDataDynamic.Instance.IncreaseReward(amount);
            UpdateAmount();
        }

        #region UI¶¤É¨Æ¥ó
        public void OnClickOK()
        {
            Play();
        }
        #endregion

        #region Block Create
        /// <summary>
        /// ÁÙ´C¼Æ¶q¡]amount¡^¨Ã¦AµJÃé§Î¦¨¤@¦Cªù¿ú°Ñ¼Æ¡G
        /// 1.¥i¨M©wº|¾÷ÃèÂI®y¼Ð
        /// 2.block ¼Æ¶q¡]³£­n¤@ªù¿ú¡^
        /// 3.§_¬°±¼ªù
        /// </summary>
        private void Play()
        {
            // Drops a pending Play, so pressing OK again during the countdown does not start a
            // second chain.
            CancelInvoke();
            moneyCreateBlock.GainMoney(money, true);
            amount -= money;
            UpdateAmount();
            // Because the amount is a multiple of the step, the count lands on exactly 0. With
            // step 9 and a total of 99, eleven steps empty it.
            if(amount <= 0)
            {
                Destroy(this.gameObject);
            }
            else
            {
                Invoke("Play", 0.1f);
            }
        }

        private void UpdateAmount()
        {
            textAmount.text = amount.ToString();
        }
        #endregion
    }
}
