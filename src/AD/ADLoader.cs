/*
 * Wraps one rewarded video ad for the whole game as a singleton that creates the ad in Start,
 * retries loading every five seconds and shows it on request. Ad events drive the game around
 * playback: a displayed video freezes time and mutes audio, and a close, a show failure or a
 * completed reward restores time scale 1, sound volume 1 and music volume 0.5. Load and the event
 * handlers share the isLoading flag, which keeps repeated Load calls from stacking requests.
 */
using UnityEngine;
using EvtaRio.Common;
using Pet.State;
using Pet.Audio;
using Pet.Data;
using ViidleUnityPlugin.AD;
using ViidleUnityPlugin.Common;

namespace Pet.AD
{
    public class ADLoader : MonoBehaviour
    {
        public static ADLoader Instance;
        private ViidleAd viidleAd;
        private bool isLoading;

        public bool IsReady { get { return viidleAd != null ? viidleAd.IsReady : false; } }

        void Awake()
        {
            // A second loader destroys its own GameObject, so Instance keeps pointing at the first
            // one.
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }
            Instance = this;
        }

        void Start()
        {
            this.viidleAd = ViidleAd.NewInstance("YOUR_VIIDLE_AD_UNIT_ID");
            this.viidleAd.LoadCompleted += (ViidleAd instance) =>
            {
                // After a successful load the flag stays set, so the repeating Load does nothing
                // until the video closes or fails to show.
                this.isLoading = true;
            };
            this.viidleAd.LoadFailed += (ViidleAd instance, ViidleAd.ViidleAdErrorType errorCode, string errorMessage) =>
            {
                this.isLoading = false;
            };
            this.viidleAd.ShowVideoFailed += (ViidleAd instance) =>
            {
                this.isLoading = false;
                Time.timeScale = 1.0f;
                AudioManager.Instance.audioSound.volume = 1.0f;
                AudioManager.Instance.audioMusic.volume = 0.5f;
            };
            this.viidleAd.VideoDisplayed += (ViidleAd instance) =>
            {
                Time.timeScale = 0;
                AudioManager.Instance.audioSound.volume = 0;
                AudioManager.Instance.audioMusic.volume = 0;
            };
            this.viidleAd.VideoClosed += (ViidleAd instance) =>
            {
                this.isLoading = false;
                Time.timeScale = 1.0f;
                AudioManager.Instance.audioSound.volume = 1.0f;
                AudioManager.Instance.audioMusic.volume = 0.5f;
            };
            this.viidleAd.RewardCompleted += (ViidleAd instance, string currencyName, int currencyAmount) =>
            {

                GameStateService.ToRewardUI(0, 0);
                Time.timeScale = 1.0f;
                AudioManager.Instance.audioSound.volume = 1.0f;
                AudioManager.Instance.audioMusic.volume = 0.5f;

            };
            // Starts at once and repeats every 5 seconds; Load itself skips while a request or a
            // loaded video is pending.
            this.InvokeRepeating("Load", 0.0f, 5.0f);
        }

        void OnApplicationPause(bool isPaused)
        {
            if (this.viidleAd == null) return;

            if (isPaused) this.viidleAd.Pause();
            else this.viidleAd.Resume();
        }

        void OnDestroy()
        {
            if (this.viidleAd == null) return;

            this.viidleAd.Release();
        }

        public void Show()
        {

            // Calls made before Start has created the ad, or while no video is loaded, are
            // ignored.
            if (viidleAd == null) return;
            if (!this.viidleAd.IsReady) return;

            this.viidleAd.Show();
        }

        public void Load()
        {

            if (this.viidleAd == null) return;
            if (isLoading) return;

            this.isLoading = true;
            this.viidleAd.Load();
        }


    }
}
