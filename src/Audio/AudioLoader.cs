/*
 * Loads every sound effect clip from Resources once and serves them by enum name. A single
 * instance registers itself in Awake and destroys any later copy. Start then fills a dictionary by
 * calling ResourcesLoad for each AudioName, building the path from a folder prefix plus the member
 * name. Callers go through GetAudioClip, which returns a short silent placeholder for names not in
 * the dictionary, so requests made before Start has run get a clip instead of failing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Pet.Audio
{
    public class AudioLoader : MonoBehaviour
    {
        /// <summary>
        /// Set by the first instance to wake; AudioService reads it without a null check, so one
        /// AudioLoader must exist in the scene before any sound is played.
        /// </summary>
        public static AudioLoader Instance;
        /// <summary>
        /// Each member name must equal both the clip file name under Resources and the string
        /// passed to ResourcesLoad, because ResourcesLoad turns that string back into the member
        /// with Enum.Parse.
        /// </summary>
        public enum AudioName
        {
            //吃東西 背景音
            Eat_1_3_4_5_9_11_12_1,
            Eat_1_3_4_5_9_11_12_2,
            Eat_2_6_7_8_10_1,
            Eat_2_6_7_8_10_2,
            Eat_All,
            Eat_Background_1,
            Eat_Background_2,

            //小遊戲 背景音
            Game_1_1,
            Game_1_2,
            Game_2_1,
            Game_2_2,
            Game_3,
            Game_4,
            Game_5,
            Game_6,
            Game_7,
            Game_8,
            Game_9,
            Game_10,

            //工作 打工音
            Work_1_1,
            Work_1_2,
            Work_2_1,
            Work_2_2,
            Work_3_1,
            Work_3_2,
            Work_4,
            Work_5_1,
            Work_5_2,
            Work_6_1,
            Work_6_2,
            Work_7_1,
            Work_7_2,
            Work_7_3,
            Work_8,
            Work_9,
            Work_10_1,
            Work_10_2,

            //其他音
            Angry,
            Button_1,
            Button_2,
            Egg_Hit,    //點一下蛋
            Egg_Break,  //蛋破掉那一瞬間
            Get_Gold,   //獲得金幣
            Get_Reward, //獵得禮物
            Happy,      //寵物吃飽滿足
            Pet_Evolve, //寵物進化
            Sad,
            Happy2,     //win
            Hungry,
            TouchMonsterDown,
            TouchMonsterUp,
        }
        /// <summary>
        /// Paths are relative to a Resources folder; the trailing slash matters because the clip
        /// name is appended directly, giving for example "Audios/Eat/Eat_All".
        /// </summary>
        private const string AUDIO_EAT_PATH = "Audios/Eat/";
        private const string AUDIO_GAME_PATH = "Audios/Game/";
        private const string AUDIO_WORK_PATH = "Audios/Work/";
        private const string AUDIO_OTHER_PATH = "Audios/Other/";

        private Dictionary<AudioName, AudioClip> dictAllSoundDatas = new Dictionary<AudioName, AudioClip>();
        private void Awake()
        {
            // Keeping only the first instance stops a second AudioLoader from replacing Instance
            // and loading all clips again.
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
            // Loading waits for Start, so lookups made during other objects' Awake find an empty
            // dictionary and get the placeholder clip.
            LoadSound();
        }
        /// <summary>
        /// 取得音效檔
        /// </summary>
        /// <param name="audioName"></param>
        /// <returns></returns>
        public AudioClip GetAudioClip(AudioName audioName)
        {
            // Only names absent from the dictionary reach this branch; a name whose asset was
            // missing is still present with a null clip, so null is returned for it instead.
            if (!dictAllSoundDatas.ContainsKey(audioName))
            {
                Debug.LogWarning("音效檔 " + audioName.ToString() + " 不存在!");
                // The placeholder is a new one-sample, one-channel, 44100 Hz clip created on every
                // such call and not stored.
                return AudioClip.Create(audioName.ToString(), 1, 1, 44100, false);
            }
            return dictAllSoundDatas[audioName];
        }
        /// <summary>
        /// 載入音效
        /// </summary>
        private void LoadSound()
        {
            // Each of the 51 AudioName members is loaded exactly once here; a new member needs its
            // own line, or it will only ever produce the placeholder.
            ResourcesLoad(AUDIO_EAT_PATH, "Eat_1_3_4_5_9_11_12_1");
            ResourcesLoad(AUDIO_EAT_PATH, "Eat_1_3_4_5_9_11_12_2");
            ResourcesLoad(AUDIO_EAT_PATH, "Eat_2_6_7_8_10_1");
            ResourcesLoad(AUDIO_EAT_PATH, "Eat_2_6_7_8_10_2");
            ResourcesLoad(AUDIO_EAT_PATH, "Eat_All");
            ResourcesLoad(AUDIO_EAT_PATH, "Eat_Background_1");
            ResourcesLoad(AUDIO_EAT_PATH, "Eat_Background_2");

            ResourcesLoad(AUDIO_GAME_PATH, "Game_1_1");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_1_2");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_2_1");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_2_2");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_3");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_4");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_5");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_6");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_7");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_8");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_9");
            ResourcesLoad(AUDIO_GAME_PATH, "Game_10");

            ResourcesLoad(AUDIO_WORK_PATH, "Work_1_1");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_1_2");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_2_1");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_2_2");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_3_1");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_3_2");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_4");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_5_1");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_5_2");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_6_1");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_6_2");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_7_1");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_7_2");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_7_3");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_8");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_9");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_10_1");
            ResourcesLoad(AUDIO_WORK_PATH, "Work_10_2");

            ResourcesLoad(AUDIO_OTHER_PATH, "Angry");
            ResourcesLoad(AUDIO_OTHER_PATH, "Button_1");
            ResourcesLoad(AUDIO_OTHER_PATH, "Button_2");
            ResourcesLoad(AUDIO_OTHER_PATH, "Egg_Hit");
            ResourcesLoad(AUDIO_OTHER_PATH, "Egg_Break");
            ResourcesLoad(AUDIO_OTHER_PATH, "Get_Gold");
            ResourcesLoad(AUDIO_OTHER_PATH, "Get_Reward");
            ResourcesLoad(AUDIO_OTHER_PATH, "Happy");
            ResourcesLoad(AUDIO_OTHER_PATH, "Pet_Evolve");
            ResourcesLoad(AUDIO_OTHER_PATH, "Sad");
            ResourcesLoad(AUDIO_OTHER_PATH, "Happy2");
            ResourcesLoad(AUDIO_OTHER_PATH, "Hungry");
            ResourcesLoad(AUDIO_OTHER_PATH, "TouchMonsterDown");
            ResourcesLoad(AUDIO_OTHER_PATH, "TouchMonsterUp");
        }
        /// <summary>
        /// 載入音效到字典檔
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="soundName"></param>
        private void ResourcesLoad(string filePath, string soundName)
        {
            // Resources.Load gives null when no asset exists at the path, and that null is stored
            // as is.
            AudioClip clip = Resources.Load<AudioClip>(filePath + soundName);
            // Enum.Parse throws if soundName is not exactly a member name, which ends Start before
            // the remaining loads.
            AudioName audioName = (AudioName)System.Enum.Parse(typeof(AudioName), soundName);
            // Add throws on a repeated key, so listing one name twice in LoadSound also stops
            // loading at that point.
            dictAllSoundDatas.Add(audioName, clip);
        }
    }
}
