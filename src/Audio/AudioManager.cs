/*
 * Plays sound effects and background music on two AudioSources, each gated by a SettingDataDynamic
 * flag. Music starts with a random track, is kept going by Update picking another random track
 * whenever the music source stops while music is enabled, and is started or stopped when a
 * ChangedMusic event arrives.
 */
using EvtaRio.Library;
using Pet.Data;
using Pet.Event;
using UnityEngine;

namespace Pet.Audio
{
    public class AudioManager : MonoBehaviour
    {
        public static AudioManager Instance;
        public AudioSource audioSound;
        public AudioSource audioMusic;
        public AudioClip[] audioMusics;
        private AudioClip nowPlayingMusic;
        private void Awake()
        {
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
        }
        // Use this for initialization
        void Start()
        {
            // Int Random.Range excludes the upper bound, so the index is always valid, but
            // audioMusics needs at least one clip.
            PlayMusic(audioMusics[Random.Range(0, audioMusics.Length)]);

            // Called once directly so playback matches the current setting before any event fires.
            OnChangedMusic(null);
            EventCenter<PetEvent.EventType, object>.AddListener(PetEvent.EventType.ChangedMusic, OnChangedMusic);

        }
        private void Update()
        {
            // This also resumes music after the setting is switched back on, with a fresh random
            // track.
            if (SettingDataDynamic.Instance.musicState && audioMusic.isPlaying == false)
            {
                PlayMusic(audioMusics[Random.Range(0, audioMusics.Length)]);
            }
        }
        private void OnDestroy()
        {
            // Unregistering keeps the event center from calling a handler on a destroyed object.
            EventCenter<PetEvent.EventType, object>.RemoveListener(PetEvent.EventType.ChangedMusic, OnChangedMusic);
        }
        public void PlaySound(AudioClip clip)
        {
            if (SettingDataDynamic.Instance.audioState)
            {
                audioSound.PlayOneShot(clip);
            }
        }
        public void PlayMusic(AudioClip clip)
        {
            // The clip is assigned even when music is off, so the source already holds it for a
            // later Play.
            audioMusic.clip = clip;

            if (SettingDataDynamic.Instance.musicState)
            {
                audioMusic.Play();
            }
        }
        public void StopAudio()
        {
            audioSound.Stop();
        }
        private void OnChangedMusic(object eventData)
        {
            if (SettingDataDynamic.Instance.musicState)
            {
                audioMusic.Play();
            }
            else
            {
                audioMusic.Stop();
            }
        }
    }
}
