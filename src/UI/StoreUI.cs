/*
 * Handles purchases in the skill store. A clicked button's integer is taken as a SkillItemType and
 * the price of the next level is looked up. If the player can pay, the money is deducted and the
 * skill goes up one level; otherwise the no-money animation plays.
 */
using EvtaRio.Library;
using UnityEngine;
using Pet.Data;

namespace Pet.UI
{
    public class StoreUI : MonoBehaviour
    {
        public Animator animatorNoMoney;

        #region UI¶¤É¨Æ¥ó
        public void OnClickClose()
        {
            Destroy(this.gameObject);
        }

        public void OnClickItem(int id)
        {
            PlayerDataDynamic.SkillItemType itemType = (PlayerDataDynamic.SkillItemType)id;
            // The price belongs to the level being bought. At level 2 the cost comes from row 3,
            // the same row SkillItemUI shows as the price.
            int skillID = PlayerDataDynamic.Instance.dictSkills[itemType] + 1;
            int money = 0;
            switch (itemType)
            {                        
                case PlayerDataDynamic.SkillItemType.CostDownM:
                    money = StaticBase<int, SkillListData, SkillListDataManager>.Instance.Find(skillID).CostDownM_Money;
                    break;
                case PlayerDataDynamic.SkillItemType.DownAge:
                    money = StaticBase<int, SkillListData, SkillListDataManager>.Instance.Find(skillID).DownAge_Money;
                    break;
                case PlayerDataDynamic.SkillItemType.Income:
                    money = StaticBase<int, SkillListData, SkillListDataManager>.Instance.Find(skillID).Income_Money;
                    break;
                case PlayerDataDynamic.SkillItemType.StartMoney:
                    money = StaticBase<int, SkillListData, SkillListDataManager>.Instance.Find(skillID).StartMoney_Money;
                    break;
                case PlayerDataDynamic.SkillItemType.UpAge:
                    money = StaticBase<int, SkillListData, SkillListDataManager>.Instance.Find(skillID).UpAge_Money;
                    break;
                case PlayerDataDynamic.SkillItemType.UpEnergy:
                    money = StaticBase<int, SkillListData, SkillListDataManager>.Instance.Find(skillID).UpEnergy_Money;
                    break;
                default:
                    // Other skill types cost the AD_Reward_Min config value, matching the price
                    // SkillItemUI shows for them.
                    money = StaticBase<string, ConfigData, ConfigDataManager>.Instance.Find("AD_Reward_Min").Value.ToInt();
                    break;
            }
            // A balance equal to the price is enough. The button's integer must match an enum
            // value, and for the six priced types a row for the next level must exist; SkillItemUI
            // hides the button at the last level.
            if(money <= PlayerDataDynamic.Instance.money)
            {
                PlayerDataDynamic.Instance.DeductMoney(money);
                PlayerDataDynamic.Instance.IncreaseSkill(itemType, 1);
            }
            else
            {
                animatorNoMoney.Play("NoMoney", 0, 0);
            }
        }
        #endregion
    }
}
