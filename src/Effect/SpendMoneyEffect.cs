/*
 * Removes its GameObject one second after Start, through a delayed Delete call.
 */
using UnityEngine;

namespace Pet.Effect
{
    public class SpendMoneyEffect : MonoBehaviour
    {
        void Start()
        {
            Invoke("Delete", 1f);
        }

        void Delete()
        {
            Destroy(this.gameObject);
        }
    }
}
