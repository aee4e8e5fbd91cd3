/*
 * Turns the player's skill levels into bonuses. For each skill type it reads the level from
 * PlayerDataDynamic.Instance.dictSkills and uses that level as the row key. Five getters scale
 * their percent column by 0.01 into a fraction, while GetUpEnergy returns its column as a plain
 * int. When no row exists for the stored level, a getter returns zero, so that level gives no
 * bonus.
 */
using EvtaRio.Library;

namespace Pet.Data
{
    public class SkillListDataManager : StaticBase<int, SkillListData, SkillListDataManager>
    {
        /// <summary>
        /// 取得收入的提升比例
        /// </summary>
        public float GetIncome()
        {
            // The stored level is the table key, so level 3 reads row 3.
            int get = PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.Income];
            if(ContainsKey(get))
            {
                //表格上面是乘以100的狀態下，
                //在這裡需要換算要再除以100才是真實的值，
                //ex: 20 = 20%
                return Find(get).Income * 0.01f;
            }
            return 0f;
        }

        /// <summary>
        /// 取得減少消耗 - 金錢的比例
        /// </summary>
        public float GetCostDownM()
        {
            int get = PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.CostDownM];
            if (ContainsKey(get))
            {
                //表格上面是乘以100的狀態下，
                //在這裡需要換算要再除以100才是真實的值，
                //ex: 20 = 20%
                return Find(get).CostDownM * 0.01f;
            }
            return 0f;
        }

        /// <summary>
        /// 取得減少時間的提升比例
        /// </summary>
        public float GetDownAge()
        {
            int get = PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.DownAge];
            if (ContainsKey(get))
            {
                //表格上面是乘以100的狀態下，
                //在這裡需要換算要再除以100才是真實的值，
                //ex: 20 = 20%
                return Find(get).DownAge * 0.01f;
            }
            return 0f;
        }

        /// <summary>
        /// 取得起始金額的提升比例
        /// </summary>
        public float GetStartMoney()
        {
            // Egg applies this as get += (int)(get * fraction). A column value of 20 becomes 0.2,
            // so 100 money gains 20.
            int get = PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.StartMoney];
            if (ContainsKey(get))
            {
                //表格上面是乘以100的狀態下，
                //在這裡需要換算要再除以100才是真實的值，
                //ex: 20 = 20%
                return Find(get).StartMoney * 0.01f;
            }
            return 0f;
        }

        /// <summary>
        /// 取得提升時間的提升比例
        /// </summary>
        public float GetUpAge()
        {
            int get = PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.UpAge];
            if (ContainsKey(get))
            {
                //表格上面是乘以100的狀態下，
                //在這裡需要換算要再除以100才是真實的值，
                //ex: 20 = 20%
                return Find(get).UpAge * 0.01f;
            }
            return 0f;
        }

        /// <summary>
        /// 取得提升體力的數值
        /// </summary>
        public int GetUpEnergy()
        {
            // No 0.01 scaling here: the UpEnergy column is used as an absolute amount.
            int get = PlayerDataDynamic.Instance.dictSkills[PlayerDataDynamic.SkillItemType.UpEnergy];
            if (ContainsKey(get))
            {
                return Find(get).UpEnergy;
            }
            return 0;
        }
    }
}
