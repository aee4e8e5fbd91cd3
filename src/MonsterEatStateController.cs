/*
 * Finds the nearest reachable food, exposes its walk target and arrival test, and during eating
 * moves the food into the hand, steps its mask, then destroys it and records its use.
 * UpdateFoodTargetPosition must succeed before the other members are used, because they read the
 * food it stores.
 */
using UnityEngine;
using EvtaRio.Library;
using Pet.Effect;

namespace Pet
{
    public class MonsterEatStateController : MonsterStateBase
    {
        /// <summary>
        /// Read live from the food and lifted by MonsterHeight. Food at y -2 with a height of 0.5
        /// gives a target y of -1.5.
        /// </summary>
        public Vector3 FoodPosition
        {
            get {
                Vector3 pos = foodEatEffect.transform.position;
                pos.y += monsterThis.partManager.MonsterHeight;
                return pos; 
            }
        }

        private FoodEatEffect foodEatEffect = null;
        private SelectedItem selectedItem = null;

        /// <summary>
        /// Food above this height is ignored as a target.
        /// </summary>
        private float maxFoodHeight;

        public MonsterEatStateController(Monster monster) : base(monster)
        {
            this.maxFoodHeight = StaticBase<string, Data.ConfigData, Data.ConfigDataManager>.Instance.Find("Max_Move_Range_Y").Value.ToFloat();
        }

        public bool Update()
        {
            var dis = Vector3.Distance(FoodPosition, monsterThis.transform.position);
            return dis <= 0.1f;
        }

        public bool UpdateFoodTargetPosition()
        {
            GameObject[] foods = GameObject.FindGameObjectsWithTag("Food");
            if (foods.Length <= 0)
            {
                return false;
            }

            // -1 marks "none yet", so the first eligible food is always taken. Only a strictly
            // closer one replaces it, so ties keep the earlier food.
            int targetIndex = -1;
            float targetDistance = -1f;
            for (int i = 0; i < foods.Length; i++)
            {
                if (foods[i].transform.position.y > maxFoodHeight)
                {
                    continue;
                }

                float distance = Vector3.Distance(monsterThis.transform.position, foods[i].transform.position);
                if (distance < targetDistance || targetIndex == -1)
                {
                    targetIndex = i;
                    targetDistance = distance;
                }
            }

            if (targetIndex == -1)
            {
                return false;
            }

            foodEatEffect = foods[targetIndex].GetComponent<FoodEatEffect>();
            selectedItem = foods[targetIndex].GetComponent<SelectedItem>();

            return true;
        }

        public void PickFoodUp()
        {
            SelectedItem.NowSelectedItem = selectedItem;
            foodEatEffect.gameObject.SetLayerRecursively(9);
            foodEatEffect.transform.SetParent(monsterThis.partManager.TransLeftInHandPosition);
            // Physics is turned off so the held food does not fall out of the hand.
            foodEatEffect.GetComponent<Rigidbody2D>().simulated = false;

            // Snaps the food to the slot when it is 0.15 units or more from the left hand.
            if (Vector3.Distance(monsterThis.partManager.TransLeftHandPosition.position, foodEatEffect.transform.position) >= 0.15f) {
                foodEatEffect.transform.localPosition = Vector3.zero;
            }
        }

        public void EatEnd()
        {
            // Untagged first because Destroy completes only at the end of the frame, and the next
            // action choice searches by the "Food" tag right after this.
            foodEatEffect.tag = "Untagged";
            GameObject.Destroy(foodEatEffect.gameObject);
            Data.DynamicDataService.UseFood(selectedItem.id);
        }

        public void PlayEatStep(int step)
        {
            foodEatEffect.UseMaskNumber(step);
        }
    }
}
