/*
 * Spawns a money effect at a random point and credits the player only when the effect's move ends.
 */
using System;
using UnityEngine;
using Pet.Audio;
using Pet.Data;

namespace Pet.Effect
{
    public class MoneyCreateBlock : MonoBehaviour
    {
        CircleCollider2D colliderRange;

        void Awake()
        {
            colliderRange = GetComponent<CircleCollider2D>();
        }

        public void GainMoney(int money, bool isReward = false)
        {
            // X and Y are drawn separately within ±radius. CreateMoney sets transform.position, so
            // the result is a world position, not an offset from this object.
            float coordinateX = UnityEngine.Random.Range(-colliderRange.radius, colliderRange.radius);
            float coordinateY = UnityEngine.Random.Range(-colliderRange.radius, colliderRange.radius);
            EffectLoader.Instance.CreateMoney(new Vector3(coordinateX, coordinateY, 0f), () =>
            {
                // The money is added when the callback runs. For rewards, DeductReward is then
                // called with the same amount.
                PlayerDataDynamic.Instance.IncreaseMoney(money);

                // 是獎勵金額
                if(isReward)
                {
                    // 扣掉獎勵金
                    PlayerDataDynamic.Instance.DeductReward(money);
                }

                AudioService.PlaySound(AudioLoader.AudioName.Get_Gold);
            });
        }
    }
}
