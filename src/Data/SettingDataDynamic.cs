/*
 * Holds the audio, music and language settings. The constructor loads them through DynamicBase's
 * GetBool and GetInt, and each setter saves its change through SetBool or SetInt. Init creates the
 * static Instance that other code reads, such as LocalizedTextData reading languageState. Audio
 * and music states are announced through PetEventCenter both on load and on change, while language
 * changes send no event.
 */
using EvtaRio.Library;
using Pet.Event;

namespace Pet.Data
{
    public class SettingDataDynamic : DynamicBase
    {
        const string AUDIO_KEY = "AUDIO_KEY";
        const string MUSIC_KEY = "MUSIC_KEY";
        const string LANGUAGE_KEY = "LANGUAGE_KEY";

        public static SettingDataDynamic Instance;

        public bool audioState = true;
        public bool musicState = true;
        public int languageState = 0;

        public SettingDataDynamic()
        {
            audioState = GetBool(AUDIO_KEY, true);
            musicState = GetBool(MUSIC_KEY, true);
            languageState = GetInt(LANGUAGE_KEY);

            // 讀到資料後順便通知功能開關狀態
            NotifyChangedAudio();
            NotifyChangedMusic();
        }

        public static void Init()
        {
            // Calling Init again replaces Instance with a new object, which rereads the stored
            // values and notifies the audio and music states again.
            Instance = new SettingDataDynamic();
        }

        public void SetAudio(bool state)
        {
            audioState = state;
            SetBool(AUDIO_KEY, audioState);
            NotifyChangedAudio();
        }

        public void SetMusic(bool state)
        {
            musicState = state;
            SetBool(MUSIC_KEY, musicState);
            NotifyChangedMusic();
        }

        public void SetLanguage(int state)
        {
            languageState = state;
            SetInt(LANGUAGE_KEY, languageState);
        }

        /// <summary>
        /// Writes the current audio and music fields back to storage. languageState is not
        /// rewritten here.
        /// </summary>
        public void Reset()
        {
            SetBool(AUDIO_KEY, audioState);
            SetBool(MUSIC_KEY, musicState);
        }

        void NotifyChangedAudio()
        {
            PetEventCenter.Notify(PetEvent.EventType.ChangedAudio, audioState);
        }

        void NotifyChangedMusic()
        {
            PetEventCenter.Notify(PetEvent.EventType.ChangedMusic, musicState);
        }
    }
}
