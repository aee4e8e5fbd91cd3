/*
 * Picks and plays eating sound effects: a background clip chosen at random, and a chewing clip
 * whose pool depends on the id of the currently selected item. Every method resolves to an
 * AudioLoader.AudioName and hands it to AudioService.PlaySound, which looks up the clip and plays
 * it only when sound effects are enabled.
 */
using UnityEngine;

namespace Pet.Audio
{
    public class Audio : MonoBehaviour
    {
        public Audio() { }

        /// <summary>
        /// 播放音效
        /// </summary>
        private void PlaySound(AudioLoader.AudioName audioName)
        {
            AudioService.PlaySound(audioName);
        }

        /// <summary>
        /// 播放隨機吃東西背景音效
        /// </summary>
        private void PlayEatBackgroundSound()
        {
            AudioLoader.AudioName audioName = AudioLoader.AudioName.Eat_Background_1;
            // Random.Range with ints excludes the upper bound, so this yields 0 or 1 and each
            // background clip has an even chance.
            int randEat = UnityEngine.Random.Range(0, 2);
            if (randEat == 0)
            {
                audioName = AudioLoader.AudioName.Eat_Background_2;
            }
            AudioService.PlaySound(audioName);
        }

        /// <summary>
        /// 播放吃東西音效
        /// </summary>
        private void PlayEatSound()
        {
            // The listed ids are the numbers in the Eat_1_3_4_5_9_11_12 clip names; any other id,
            // including one added later, falls to the Eat_2_6_7_8_10 pool.
            if (SelectedItem.NowSelectedItem.id == 1 || SelectedItem.NowSelectedItem.id == 3 ||
                SelectedItem.NowSelectedItem.id == 4 || SelectedItem.NowSelectedItem.id == 5 ||
                SelectedItem.NowSelectedItem.id == 9 || SelectedItem.NowSelectedItem.id == 11 ||
                SelectedItem.NowSelectedItem.id == 12)
            {
                AudioService.PlaySound(RandomHardEatSound());
            }
            else
            {
                AudioService.PlaySound(RandomSoftEatSound());
            }
        }

        /// <summary>
        /// 硬食物音效擇一隨機
        /// </summary>
        /// <returns></returns>
        private AudioLoader.AudioName RandomHardEatSound()
        {
            AudioLoader.AudioName audioName = AudioLoader.AudioName.Eat_All;
            // Yields 0, 1 or 2: 0 and 1 pick the two clips of this pool and 2 keeps Eat_All, so
            // each has a one-in-three chance.
            int randEat = UnityEngine.Random.Range(0, 3);
            if (randEat == 0)
            {
                audioName = AudioLoader.AudioName.Eat_1_3_4_5_9_11_12_1;
            }
            else if (randEat == 1)
            {
                audioName = AudioLoader.AudioName.Eat_1_3_4_5_9_11_12_2;
            }
            return audioName;
        }

        /// <summary>
        /// 軟食物音效擇一隨機
        /// </summary>
        /// <returns></returns>
        private AudioLoader.AudioName RandomSoftEatSound()
        {
            AudioLoader.AudioName audioName = AudioLoader.AudioName.Eat_All;
            // Same three-way split as RandomHardEatSound, with Eat_All shared by both pools.
            int randEat = UnityEngine.Random.Range(0, 3);
            if (randEat == 0)
            {
                audioName = AudioLoader.AudioName.Eat_2_6_7_8_10_1;
            }
            else if (randEat == 1)
            {
                audioName = AudioLoader.AudioName.Eat_2_6_7_8_10_2;
            }
            return audioName;
        }
    }
}
