/*
 * Shows one skill line: the current value comes from the skill row at the player's level and the
 * price from the next row. It refreshes once in Start and again whenever a SkillUpgrade event
 * carries this line's SkillItemType. It unsubscribes in OnDestroy so that a destroyed line is not
 * called.
 */
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;
using Pet.Data;
using Pet.Event;

namespace Pet.UI
{
    /// <summary>
    /// ¯Ê¯à¶µ¥ØUI
    /// </summary>
    public class SkillItemUI : MonoBehaviour
    {
        #region ª«¥ó
        public Text textNowValue;
        public Text textPrice;
        #endregion
        public int textNowValueID;
        public Button btnBuy;
        public PlayerDataDynamic.SkillItemType itemType;

        void Start()
        {
            Init();
            EventCenter<PetEvent.EventType, object>.AddListener(PetEvent.EventType.SkillUpgrade, OnSkillUpgrade);
        }

        private void OnDestroy()
        {
            EventCenter<PetEvent.EventType, object>.RemoveListener(PetEvent.EventType.SkillUpgrade, OnSkillUpgrade);
        }

        private void Init()
        {
            // The localized text is a format template. The current value goes into its {0} slot,
            // or, in the default case, the text is shown as it is.
            string text = StaticBase<int, LocalizedTextData, LocalizedTextDataManager>.Instance.Find(textNowValueID).Text;
            // When the current level has no row, a default-constructed SkillListData is used, so
            // the shown value is that object's field default.
            SkillListData nowSkillData = new SkillListData();
            if (StaticBase<int, SkillListData, SkillListDataManager>.Instance.ContainsKey(PlayerDataDynamic.Instance.dictSkills[itemType]))
            {
                nowSkillData = StaticBase<int, SkillListData, SkillListDataManager>.Instance.Find(PlayerDataDynamic.Instance.dictSkills[itemType]);
            }
            SkillListData nextSkillData = new SkillListData();
            // With no row for the level plus one, the skill is at its top level: the buy button is
            // hidden and the price comes from the default-constructed object. Init never shows the
            // button again, so once hidden it stays hidden for this object.
            if (!StaticBase<int, SkillListData, SkillListDataManager>.Instance.ContainsKey(PlayerDataDynamic.Instance.dictSkills[itemType] + 1))
            {
                btnBuy.gameObject.SetActive(false);
            }
            else
            {
                nextSkillData = StaticBase<int, SkillListData, SkillListDataManager>.Instance.Find(PlayerDataDynamic.Instance.dictSkills[itemType] + 1);
            }
            // Example: at level 2 the value comes from row 2 and the price from row 3.
            switch (itemType)
            {
                case PlayerDataDynamic.SkillItemType.DownAge:
                    textPrice.text = nextSkillData.DownAge_Money.ToString();
                    textNowValue.text = string.Format(text, nowSkillData.DownAge);
                    break;
                case PlayerDataDynamic.SkillItemType.CostDownM:
                    textPrice.text = nextSkillData.CostDownM_Money.ToString();
                    textNowValue.text = string.Format(text, nowSkillData.CostDownM);
                    break;
                case PlayerDataDynamic.SkillItemType.Income:
                    textPrice.text = nextSkillData.Income_Money.ToString();
                    textNowValue.text = string.Format(text, nowSkillData.Income);
                    break;
                case PlayerDataDynamic.SkillItemType.StartMoney:
                    textPrice.text = nextSkillData.StartMoney_Money.ToString();
                    textNowValue.text = string.Format(text, nowSkillData.StartMoney);
                    break;
                case PlayerDataDynamic.SkillItemType.UpAge:
                    textPrice.text = nextSkillData.UpAge_Money.ToString();
                    textNowValue.text = string.Format(text, nowSkillData.UpAge);
                    break;
                case PlayerDataDynamic.SkillItemType.UpEnergy:
                    textPrice.text = nextSkillData.UpEnergy_Money.ToString();
                    textNowValue.text = string.Format(text, nowSkillData.UpEnergy);
                    break;
                default:
                    // Skill types outside the six priced ones act as one-time items. Once owned,
                    // the button goes away and the plain text shows. While not owned, the price
                    // shows the AD_Reward_Min config value, the same amount StoreUI charges for
                    // them.
                    if(PlayerDataDynamic.Instance.dictSkills[itemType] != 0)
                    {
                        btnBuy.gameObject.SetActive(false);
                        textNowValue.gameObject.SetActive(true);
                        textNowValue.text = text;
                    }
                    else
                    {
                        textPrice.text = StaticBase<string, ConfigData, ConfigDataManager>.Instance.Find("AD_Reward_Min").Value.ToString();
                    }
                    break;
            }
        }

        private void OnSkillUpgrade(object eventData)
        {
            // The event payload must be a boxed SkillItemType. Lines of other types ignore the
            // event.
            PlayerDataDynamic.SkillItemType itemType = (PlayerDataDynamic.SkillItemType)eventData;
            if(this.itemType != itemType)
            {
                return;
            }
            Init();
        }
    }
}
