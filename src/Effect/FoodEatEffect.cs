/*
 * Keeps a mask sprite upright until eating starts, then swaps in one of the mask sprites by index.
 */
using UnityEngine;

namespace Pet.Effect
{
    /// <summary>
    /// 食物爆炸特效
    /// </summary>
    public class FoodEatEffect : MonoBehaviour
    {
        /// <summary>
        /// 遮罩圖片
        /// </summary>
        public SpriteRenderer spriteMask;

        bool isEat;
        public Sprite[] spriteMasks = new Sprite[5];

        void Update()
        {
            if (!isEat)
            {
                spriteMask.transform.rotation = Quaternion.identity;
            }
        }

        public void UseMaskNumber(int number)
        {
            isEat = true;
            // number must index spriteMasks, which is 0 to 4 with the default five slots. After
            // this call the mask is no longer reset to identity rotation.
            spriteMask.sprite = spriteMasks[number];
        }
    }
}
