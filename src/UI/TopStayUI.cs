/*
 * Keeps the top bar in step with player data: the money label, the music and audio toggles and the
 * money window. Awake wires the toggles' callbacks and subscribes to four events, OnDestroy
 * removes the same four, and Start fills the label and toggles from saved data. Toggle presses
 * save the setting and play a click. Data changes arrive as events that set the toggles and the
 * label.
 */
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Pet.Audio;
using Pet.Data;
using Pet.Event;
using Pet.State;

namespace Pet.UI {
    /// <summary>
    /// ¥´¦b¹CÀ¸³¡¥÷ªº¶µ¥Ø¡G¿úÃB¡BÁnµ½ªù°Ê«e¡BFaceook
    /// </summary>
    public class TopStayUI : MonoBehaviour
    {
        #region ª«¥ó
        public Text textMoney;
        public ToggleUI toggleMusic;
        public ToggleUI toggleAudio;
        public GameObject gobjSpendMoney;
        public GameObject gobjMoneyWindow;
        #endregion

        #region Unity¤¶­±¨ç¦¡
        private void Awake()
        {
            toggleMusic.onChangedState = OnChangedState_Music;
            toggleAudio.onChangedState = OnChangedState_Audio;

            EventCenter<PetEvent.EventType, object>.AddListener(PetEvent.EventType.ChangedMoney, OnChangedMoney);
            EventCenter<PetEvent.EventType, object>.AddListener(PetEvent.EventType.ChangedAudio, OnChangedAudio);
            EventCenter<PetEvent.EventType, object>.AddListener(PetEvent.EventType.ChangedMusic, OnChangedMusic);
            EventCenter<PetEvent.EventType, object>.AddListener(PetEvent.EventType.MenuToGamePlay, OnGoToGamePlay);
        }

        void Start()
        {
            textMoney.text = PlayerDataDynamic.Instance.money.ToString();
            toggleMusic.SetState(SettingDataDynamic.Instance.musicState, false);
            toggleAudio.SetState(SettingDataDynamic.Instance.audioState, false);
        }

        private void OnDestroy()
        {
            EventCenter<PetEvent.EventType, object>.RemoveListener(PetEvent.EventType.ChangedMoney, OnChangedMoney);
            EventCenter<PetEvent.EventType, object>.RemoveListener(PetEvent.EventType.ChangedAudio, OnChangedAudio);
            EventCenter<PetEvent.EventType, object>.RemoveListener(PetEvent.EventType.ChangedMusic, OnChangedMusic);
            EventCenter<PetEvent.EventType, object>.RemoveListener(PetEvent.EventType.MenuToGamePlay, OnGoToGamePlay);
        }
        #endregion

        #region UI¶¤É¨Æ¥ó
        /// <summary>
        /// ÂIÀ»¿úªùUI¡A¶}±ÒIAPµøµ¡
        /// </summary>
        public void OnClickMoney()
        {
            AudioService.PlaySound(AudioLoader.AudioName.Button_2);
            // The money label opens the purchase window.
            GameStateService.ToIAPUI();
        }
        #endregion

        #region ¨Æ¥ó¦^ÅU
        /// <summary>
        /// °õ¦æ¦U¶µ°Ê§@®É¡A¨Ï¥ÎEventMgr ¨Ó°e¸ê®Æµ¹¥ô¦ó»Ý­n¸ê®Æªº¬¡¡A°µ§â±µ
        /// PlayerDataDynamic¤º¶i§¹¡A·|±NÅÜ§ó¸ê®Æ°e¶i­È¤¤¡A¦A¥Î­È¡A¨Ó¨M©w¹Ï¥Ü¡A¦]¬°°T®§½Ã®Ä
        /// </summary>
        /// <param name="eventData"></param>
        private void OnChangedMoney(object eventData)
        {
            string moneyNowStr = eventData.ToString();
            // The label text holds the previous balance, so a drop spawns the spend effect. With
            // 500 shown, an event of 450 spawns it and an event of 600 does not. The payload is
            // read through ToString, so any numeric payload works.
            if(moneyNowStr.ToInt() < textMoney.text.ToInt())
            {
                Instantiate(gobjSpendMoney);
            }
            textMoney.text = eventData.ToString();
        }

        private void OnChangedAudio(object eventData)
        {
            // The payload must be a boxed bool.
            toggleAudio.SetState((bool)eventData, false);
        }

        private void OnChangedMusic(object eventData)
        {
            toggleMusic.SetState((bool)eventData, false);
        }
        private void OnGoToGamePlay(object eventData)
        {
            // Sent by MenuUI when play starts, so the money window is shown as gameplay begins.
            gobjMoneyWindow.SetActive(true);
        }

        private void OnChangedState_Music(bool state)
        {
            SettingDataDynamic.Instance.SetMusic(state);
            AudioService.PlaySound(AudioLoader.AudioName.Button_2);
        }

        private void OnChangedState_Audio(bool state)
        {
            SettingDataDynamic.Instance.SetAudio(state);
            AudioService.PlaySound(AudioLoader.AudioName.Button_2);
        }
        #endregion
    }
}
