/*
 * Every second after a one-second delay, shows an ad during gameplay when the monster data reports
 * ad time and ADLoader has a video ready, then records the current time.
 */
using UnityEngine;
using EvtaRio.Common;
using Pet.State;
using Pet.Data;

namespace Pet.AD
{
    public class ADStateController : MonoBehaviour
    {

        void Start()
        {
            InvokeRepeating("CheckADTime", 1.0f, 1.0f);
        }

        void CheckADTime()
        {
            if (!GameState.IsGamePlay) return;

            if (MonsterDataDynamic.Instance.IsADTime && ADLoader.Instance.IsReady)
            {
                ADLoader.Instance.Show();
                MonsterDataDynamic.Instance.SetADTime(System.DateTime.Now.TotalSeconds());
            }
        }

    }
}
