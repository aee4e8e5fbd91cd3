/*
 * Initializes player, setting and monster data once, in that order; the static flag makes any
 * later loader's Start do nothing.
 */
using UnityEngine;

namespace Pet.Data
{
    public class DynamicDataLoader : MonoBehaviour
    {
        public static bool IsLoadDone = false;


        void Start()
        {

            if (IsLoadDone) return;

            PlayerDataDynamic.Init();
            SettingDataDynamic.Init();
            MonsterDataDynamic.Init();

            IsLoadDone = true;
        }


    }

}
