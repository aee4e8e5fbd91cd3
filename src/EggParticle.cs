using UnityEngine;

namespace Pet
{
    /// <summary>
    /// 蛋碎片控制
    /// </summary>
    public class EggParticle : MonoBehaviour
    {
        const int EggAmountMax = 60;

        /// <summary>
        /// A static count shared by every fragment alive.
        /// </summary>
        static int TotalEgg = 0;

        /// <summary>
        /// 自動怪物生成後刪除蛋碎片的時間
        /// </summary>
        public float autoReleasesTime = 3f;

        void Awake()
        {
            TotalEgg++;
            // The collider is turned on after a short delay, after the fragment has spawned.
            Invoke("OpenCollider", 0.1f);
            Invoke("Remove", autoReleasesTime);
        }

        void Update()
        {
            // Once the shared count reaches 60, every fragment removes itself on its next Update.
            // This clears the whole set, not just the oldest.
            if (TotalEgg >= EggAmountMax)
            {
                Remove();
            }
        }

        void OpenCollider()
        {
            GetComponent<MeshCollider>().enabled = true;
        }

        void Remove()
        {
            // CancelInvoke stops the timed Remove from running a second time.
            CancelInvoke();
            Destroy(this.gameObject);
        }

        void OnDestroy()
        {
            // Counted down however the fragment goes, a scene unload included.
            TotalEgg--;
        }
    }
}
