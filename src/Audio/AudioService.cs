/*
 * Static entry points that turn an AudioName into a clip through AudioLoader.Instance and pass it
 * to AudioManager.Instance, so both singletons must exist before any call.
 */
using UnityEngine;

namespace Pet.Audio
{
    public class AudioService
    {
        public AudioService() { }

        /// <summary>
        /// 播放音效
        /// </summary>
        /// <param name="audioName"></param>
        public static void PlaySound(AudioLoader.AudioName audioName)
        {
            AudioClip clip = AudioLoader.Instance.GetAudioClip(audioName);
            AudioManager.Instance.PlaySound(clip);
        }

        /// <summary>
        /// 播放音樂
        /// </summary>
        /// <param name="audioName"></param>
        public static void PlayMusic(AudioLoader.AudioName audioName)
        {
            AudioClip clip = AudioLoader.Instance.GetAudioClip(audioName);
            // A clip set here plays until it ends; after that, while music is enabled,
            // AudioManager.Update replaces it with a random track from its own list.
            AudioManager.Instance.PlayMusic(clip);
        }

        /// <summary>
        /// 停止音效
        /// </summary>
        public static void StopAudio()
        {
            AudioManager.Instance.StopAudio();
        }
    }
}
