/*
 * Creates UI screens at runtime by loading prefabs from Resources under one folder, instantiating
 * them and returning their controller component. One loader per scene is kept in a static field so
 * callers can reach it; the gameplay screen is cached and reused, while the store, share, reward
 * and IAP screens are created anew on each call.
 */
using UnityEngine;
using UnityEngine.UI;
using Pet.Utility;

namespace Pet.UI
{
	public class UILoader : MonoBehaviour
	{
        /// <summary>
        /// Assigned in Awake, so it stays null until a loader has woken.
        /// </summary>
        public static UILoader Instance;

        private const string UI_PATH = "Prefabs/UI/";
        private const string GAMEPLAY_UI = "GamePlayUI";
        private const string STORE_UI = "StoreUI";
        private const string SHARE_UI = "ShareInputUI";
        private const string REWARD_UI = "RewardUI";
        private const string IPA_UI = "IAPUI";

        public GamePlayUI MainGamePlayUI { get; set; }

        void Awake()
        {
            // A second loader destroys its own GameObject, leaving Instance on the first.
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
            }
            else
                Instance = this;
        }

        public GamePlayUI LoadGamePlayUI()
        {
            // Only the first call instantiates; later calls return the cached component until it
            // is cleared or destroyed.
            if (MainGamePlayUI == null)
            {
                GameObject prefab = Instantiate(Resources.Load<GameObject>(UI_PATH + GAMEPLAY_UI)) as GameObject;
                MainGamePlayUI = prefab.GetComponent<GamePlayUI>();
            }

            return MainGamePlayUI;
        }

        public StoreUI LoadStoreUI()
        {
            // Unlike LoadGamePlayUI, nothing is cached, so each call adds another copy to the
            // scene.
            GameObject prefab = Instantiate(Resources.Load<GameObject>(UI_PATH + STORE_UI)) as GameObject;
            return prefab.GetComponent<StoreUI>();
        }

        public ShareInputUI LoadShareUI()
        {
            GameObject prefab = Instantiate(Resources.Load<GameObject>(UI_PATH + SHARE_UI)) as GameObject;
            return prefab.GetComponent<ShareInputUI>();
        }

        public RewardUI LoadRewardUI()
        {
            GameObject prefab = Instantiate(Resources.Load<GameObject>(UI_PATH + REWARD_UI)) as GameObject;
            return prefab.GetComponent<RewardUI>();
        }

        public IAPUI LoadIAPUI()
        {
            // Resolves to the resource path "Prefabs/UI/IAPUI".
            GameObject prefab = Instantiate(Resources.Load<GameObject>(UI_PATH + IPA_UI)) as GameObject;
            return prefab.GetComponent<IAPUI>();
        }
    }
}
