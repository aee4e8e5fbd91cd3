// Stand-in for the Viidle ad plug-in (namespace ViidleUnityPlugin.AD), a rewarded video ad service:
// only the members the game calls. A load always succeeds at once, and a shown video plays through
// at once and rewards. (ViidleUnityPlugin.Common.ViidleAdLogger is the game's own file, in src/.)
using System;

namespace ViidleUnityPlugin.AD
{
    public class ViidleAd
    {
        /// <summary>Why a load failed. The stand-in's loads never fail, so no reason is named.</summary>
        public enum ViidleAdErrorType
        {
        }

        /// <summary>The currency the stand-in's reward names; the game does not pass it on.</summary>
        private const string RewardCurrencyName = "coin";
        private const int RewardCurrencyAmount = 1;

        private bool isReleased;

        public event Action<ViidleAd> LoadCompleted;
#pragma warning disable CS0067 // never raised: the stand-in's loads do not fail
        public event Action<ViidleAd, ViidleAdErrorType, string> LoadFailed;
#pragma warning restore CS0067
        public event Action<ViidleAd> ShowVideoFailed;
        public event Action<ViidleAd> VideoDisplayed;
        public event Action<ViidleAd> VideoClosed;
        public event Action<ViidleAd, string, int> RewardCompleted;

        /// <summary>True after a load completes, until the video is shown or the ad released.</summary>
        public bool IsReady { get; private set; }

        private ViidleAd()
        {
        }

        /// <summary>A new ad for that unit; the stand-in serves every unit alike.</summary>
        public static ViidleAd NewInstance(string adUnitId)
        {
            return new ViidleAd();
        }

        /// <summary>Completes at once: the ad becomes ready and LoadCompleted is raised.</summary>
        public void Load()
        {
            if (isReleased) return;

            IsReady = true;
            if (LoadCompleted != null) LoadCompleted(this);
        }

        /// <summary>
        /// When ready: the ad stops being ready, then VideoDisplayed, RewardCompleted and VideoClosed
        /// are raised in turn. When not ready: ShowVideoFailed is raised.
        /// </summary>
        public void Show()
        {
            if (!IsReady)
            {
                if (ShowVideoFailed != null) ShowVideoFailed(this);
                return;
            }

            IsReady = false;
            if (VideoDisplayed != null) VideoDisplayed(this);
            if (RewardCompleted != null) RewardCompleted(this, RewardCurrencyName, RewardCurrencyAmount);
            if (VideoClosed != null) VideoClosed(this);
        }

        /// <summary>Nothing plays in the background, so there is nothing to pause.</summary>
        public void Pause()
        {
        }

        /// <summary>Nothing was paused, so there is nothing to resume.</summary>
        public void Resume()
        {
        }

        /// <summary>The ad is done with: no longer ready, and later loads do nothing.</summary>
        public void Release()
        {
            isReleased = true;
            IsReady = false;
        }
    }
}
