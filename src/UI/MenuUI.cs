/*
 * Drives the start menu. On load it switches the game to the menu state. The play button starts
 * the menu-to-play animation, moves to gameplay and broadcasts MenuToGamePlay, which TopStayUI
 * uses to show its money window.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using EvtaRio.Library;
using Pet.State;
using Pet.Audio;
using Pet.Event;

namespace Pet.UI
{
    public class MenuUI : MonoBehaviour
    {
        public GameObject gobjLanguageButtons;
        #region ª«¥ó
        private Animator animatorThis;
        #endregion

        // Use this for initialization
        void Awake()
        {
            // The screen stays awake for the whole session, not only the menu.
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            animatorThis = GetComponent<Animator>();

            GameState.ToMenuState();
        }

        void AnimationEnd()
        {
            Destroy(this.gameObject);
        }

        #region UIÂ¶¤É¨Æ¥ó
        public void OnClickPlay()
        {
            AudioService.PlaySound(AudioLoader.AudioName.Button_2);
            gobjLanguageButtons.SetActive(false);
            animatorThis.Play("MenuToGamePlay", 0, 0);
            GameStateService.ToGamePlay();

            EvtaRio.Library.EventCenter<PetEvent.EventType, object>.Notify(PetEvent.EventType.MenuToGamePlay, null);
        }

        public void OnClickLanguage(int state)
        {
            Data.SettingDataDynamic.Instance.SetLanguage(state);
            // Reloading Main restarts the scene's objects, so text set in Start, as in
            // TextAutoSet, is looked up again in the stored language.
            SceneManager.LoadScene("Main");
        }
        #endregion


    }
}
