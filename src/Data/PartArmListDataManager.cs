/*
 * Arm-part table of PartListData rows. Its Init stores partKey "PART_ARM" before handing the JSON
 * to the base loader.
 */
namespace Pet.Data
{
    /// <summary>
    /// 為了Egg可以走靜態資料取得怪物組成，特別設定獨立靜態資料
    /// </summary>
    public class PartArmListDataManager : PartListDataManager<PartArmListDataManager>
    {
        public override void Init(string json)
        {
            partKey = "PART_ARM";
            base.Init(json);
        }
    }
}
