/*
 * Drives the main gameplay overlay: three tab buttons that switch the item menu, a store button,
 * an ad button kept in step with ad readiness, and a tutorial panel. Start selects tab 0, listens
 * for CreateMonster events and polls CheckAD every half second; OnDestroy removes the listener.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Pet.UI
{
    public class GamePlayUI : MonoBehaviour
    {
        public ItemMenuController itemMenuController;
        public GameObject gobjAD;
        public GameObject gobjTeach;
        public Image[] imgButton = new Image[3];
        public Image[] imgButtonIcon = new Image[3];

        public GamePlayUI() { }

        // Use this for initialization
        void Start()
        {
            OnClickChangeItemMenu(0);

            EvtaRio.Library.EventCenter<Event.PetEvent.EventType, object>.AddListener(Event.PetEvent.EventType.CreateMonster, CreateMonster);
            // Starts at once and repeats every 0.5 seconds while this component exists.
            InvokeRepeating("CheckAD", 0, 0.5f);
        }

        private void OnDestroy()
        {
            EvtaRio.Library.EventCenter<Event.PetEvent.EventType, object>.RemoveListener(Event.PetEvent.EventType.CreateMonster, CreateMonster);
        }

        /// <summary>
        /// 改變ItemMenu狀態
        /// </summary>
        /// <param name="menuID"></param>
        public void OnClickChangeItemMenu(int menuID)
        {

            // Every tab goes back to white before one is tinted, so only one tab shows as
            // selected.
            foreach (Image img in imgButton)
            {
                img.color = Color.white;
            }

            foreach (Image img in imgButtonIcon)
            {
                img.color = Color.white;
            }

            // menuID must be a valid index into both arrays and a matching
            // ItemMenuController.ItemType value; Start's call with 0 also plays the button sound.
            Color selectedColor = new Color(0.6f, 0.6f, 0.6f);
            imgButton[menuID].color = selectedColor;
            imgButtonIcon[menuID].color = selectedColor;

            Audio.AudioService.PlaySound(Audio.AudioLoader.AudioName.Button_2);

            UpdateDisplayItemMenu((ItemMenuController.ItemType)menuID);
        }

        public void OnClickStore()
        {
            Audio.AudioService.PlaySound(Audio.AudioLoader.AudioName.Button_2);
            State.GameStateService.ToStoreUI();
        }

        public void OnClickAD()
        {
            // Hidden before the ad is shown; CheckAD turns it on again once IsReady reports true.
            gobjAD.SetActive(false);
            AD.ADLoader.Instance.Show();
        }

        private void UpdateDisplayItemMenu(ItemMenuController.ItemType itemType)
        {
            itemMenuController.Init(itemType);
        }

        private void CheckAD()
        {
            if (!gobjAD.activeSelf && AD.ADLoader.Instance.IsReady)
            {
                // Scale is reset to one only when the button goes from hidden to shown.
                gobjAD.transform.localScale = Vector3.one;
            }
            gobjAD.SetActive(AD.ADLoader.Instance.IsReady);
        }

        private void CreateMonster(object eventData)
        {
            if (!Data.PlayerDataDynamic.Instance.teachDrag)
            {
                gobjTeach.SetActive(true);
            }
        }
    }
}
