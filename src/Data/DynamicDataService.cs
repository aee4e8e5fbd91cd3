/*
 * Static entry points that apply shop and activity actions to the saved data. Buying deducts the
 * price from PlayerDataDynamic. Using food, a game or work records the choice in
 * MonsterDataDynamic under its category, ages the monster by the item's time and adjusts its
 * stats. Each item is looked up by ID in its list data manager.
 */
using UnityEngine;

using EvtaRio.Common;

namespace Pet.Data
{
    public class DynamicDataService
    {


        public static void BuyFood(int foodID)
        {
            var data = FoodListDataManager.Instance.Find(foodID);

            // Food is charged at its listed price, with no skill discount.
            PlayerDataDynamic.Instance.DeductMoney(data.Money);
        }

        public static void BuyGame(int gameID)
        {
                        var data = GameListDataManager.Instance.Find(gameID);
            // e.g. Money 100 with GetCostDownM 0.25 charges 75. The int cast truncates the
            // discount, so 0.333 takes off 33. The GameList row keeps its full price.
            PlayerDataDynamic.Instance.DeductMoney(data.Money - (int)(data.Money * SkillListDataManager.Instance.GetCostDownM()));
        }


        public static void BuyWork(int workID)
        {

        }

        public static void UseFood(int foodID)
        {
            var data = FoodListDataManager.Instance.Find(foodID);
            // Food raises life and energy, while games and work below cost energy and raise
            // loyalty instead.
            MonsterDataDynamic.Instance.UpdatePartAndCountFirst ("Food", foodID);
            MonsterDataDynamic.Instance.IncreaseAge(data.TimeToHourSeconds());
            MonsterDataDynamic.Instance.IncreaseLife(data.Life);
            MonsterDataDynamic.Instance.IncreaseEnergy(data.Energy);
        }

        public static void UseGame(int gameID)
        {
            var data = GameListDataManager.Instance.Find(gameID);
            MonsterDataDynamic.Instance.UpdatePartAndCountFirst ("Game", gameID);
            MonsterDataDynamic.Instance.IncreaseAge(data.TimeToHourSeconds());
            MonsterDataDynamic.Instance.DeductEnergy(data.Energy);
            MonsterDataDynamic.Instance.IncreaseLoyalty(data.Loyalty);
        }

        public static void UseWork(int workID)
        {
            var data = WorkListDataManager.Instance.Find(workID);
            MonsterDataDynamic.Instance.UpdatePartAndCountFirst ("Work", workID);
            MonsterDataDynamic.Instance.IncreaseAge(data.TimeToHourSeconds());
            MonsterDataDynamic.Instance.DeductEnergy(data.Energy);
            MonsterDataDynamic.Instance.IncreaseLoyalty(data.Loyalty);
        }

        public static void ResetData()
        {
            MonsterDataDynamic.Instance.Reset();
            PlayerDataDynamic.Instance.Reset();

        }


    }

}
