/*
 * Shows the in-app purchase window. Each buy button starts a purchase through IAPLoader. On
 * success the window opens the reward screen with the product's coin amount and destroys itself. A
 * hidden overlay, drawn in OnGUI, lists the pet's age, energy and loyalty values. OnTest toggles
 * it, but only when the sound settings and the scene objects match a fixed combination.
 */
using UnityEngine;
using Pet.Data;
using Pet.State;
using EvtaRio.Library;
using Pet.IAP;

namespace Pet.UI
{
    public class IAPUI : MonoBehaviour
    {
        private bool testMode = false;
        private float scale = 1;
        private void Awake()
        {
            // Width relative to a 720-pixel reference, e.g. a 1080-wide screen gives 1.5.
            scale = ((float)Screen.width / 720f);
        }
        #region TESTMode
        void OnGUI()
        {
            if (testMode == false)
            {
            }
            else
            {
                int y = (int)(50 * scale);

                GUI.Label(new Rect(0, 0, Screen.width, 50), "Age " + MonsterDataDynamic.Instance.MonsterNowAge);
                GUI.Label(new Rect(0, 50, Screen.width, 50), "Max Age " + MonsterDataDynamic.Instance.monsterMaxLife);
                GUI.Label(new Rect(0, 100, Screen.width, 50), "Energy " + MonsterDataDynamic.Instance.monsterEnergy);
                GUI.Label(new Rect(0, 150, Screen.width, 50), "Max Energy " + MonsterDataDynamic.Instance.MonsterMaxEnergy);
                GUI.Label(new Rect(0, 200, Screen.width, 50), "Loyalty " + MonsterDataDynamic.Instance.monsterLoyalty);
            }
        }
        #endregion

        #region UIÂ¶¤É¨Æ¥ó
        public void OnClickClose()
        {
            Destroy(this.gameObject);
        }

        public void OnClickBuy(int IAPID)
        {
            // A failed or cancelled purchase leaves the window open, and only a true result grants
            // coins. The reward amount is the Coin field of the IAPListData row with the same ID,
            // passed to the reward screen as reward type 2.
            IAPLoader.Instance.DoIapPurchase(IAPID, (bool state) =>
            {
                if (state)
                {
                    GameStateService.ToRewardUI(2, StaticBase<int, IAPListData, IAPListDataManager>.Instance.Find(IAPID).Coin); 
                    Destroy(this.gameObject);
                }
            });
        }
        #endregion


        /// <summary>
        /// °µ¨å test mode
        /// </summary>
        public void OnTest()
        {
            // The overlay toggles only with audio on, music off and each of the objects tagged
            // Work_1 through Work_10 present. Any missing tag clears the flag.
            bool inputState = SettingDataDynamic.Instance.audioState && SettingDataDynamic.Instance.musicState == false;
            for (int i = 1; i <= 10; i++)
            {
                GameObject obj = GameObject.FindWithTag("Work_" + i);
                if (obj == null)
                    inputState = false;
            }

            if (inputState == false)
            {

            }
            else
            {
                testMode = !testMode;
            }
        }
    }
}
