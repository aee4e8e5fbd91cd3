/*
 * Loads every static JSON table once per run. The first Awake reads each TextAsset under
 * Resources/Static/ and passes its text to the matching manager's Init. It then sets the static
 * IsLoadDone flag so that later loaders return at once. The flag is set only after the last Init
 * returns, so if one load throws, the next Awake runs every Init again.
 */
using UnityEngine;
using EvtaRio.Library;

namespace Pet.Data
{
    public class StaticDataLoader : MonoBehaviour
    {
        const string STATIC_DATA_DIRECTORY = "Static/";

        /// <summary>
        /// The field is static, so the guard survives scene loads that create a new loader.
        /// </summary>
        public static bool IsLoadDone = false;

        void Awake()
        {
            if (IsLoadDone)
            {
                return;
            }

            // Each name must match a TextAsset at Resources/Static/<name>. LoadJson reads .text
            // straight from the load result, so a missing asset throws NullReferenceException.
            ConfigDataManager.Instance.Init(LoadJson("Config"));
            FoodListDataManager.Instance.Init(LoadJson("FoodList"));
            GameListDataManager.Instance.Init(LoadJson("GameList"));
            IAPListDataManager.Instance.Init(LoadJson("IAPList"));
            LocalizedTextDataManager.Instance.Init(LoadJson("LocalizedText"));
            PartArmListDataManager.Instance.Init(LoadJson("PartArmList"));
            PartBackListDataManager.Instance.Init(LoadJson("PartBackList"));
            PartBodyListDataManager.Instance.Init(LoadJson("PartBodyList"));
            PartFaceListDataManager.Instance.Init(LoadJson("PartFaceList"));
            PartFootListDataManager.Instance.Init(LoadJson("PartFootList"));
            PartHandListDataManager.Instance.Init(LoadJson("PartHandList"));
            PartHatListDataManager.Instance.Init(LoadJson("PartHatList"));
            PartHeadListDataManager.Instance.Init(LoadJson("PartHeadList"));
            PartInHandListDataManager.Instance.Init(LoadJson("PartInHandList"));
            PartLegListDataManager.Instance.Init(LoadJson("PartLegList"));
            SkillListDataManager.Instance.Init(LoadJson("SkillList"));
            WorkListDataManager.Instance.Init(LoadJson("WorkList"));

            IsLoadDone = true;
        }

        /// <summary>
        /// 在Resources下依據建構出來的路徑讀取Json資料
        /// </summary>
        /// <returns>The json.</returns>
        string LoadJson(string path)
        {
            return Resources.Load<TextAsset>(STATIC_DATA_DIRECTORY + path).text;
        }
    }
}
