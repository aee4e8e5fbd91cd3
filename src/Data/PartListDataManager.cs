/*
 * Generic base for the per-part tables. Each subclass passes itself as the singleton type and sets
 * partKey in Init.
 */
using EvtaRio.Library;

namespace Pet.Data
{
    public class PartListDataManager<ChildPartListDataManager> : StaticBase<int, PartListData, ChildPartListDataManager>
    {
        /// <summary>
        /// 讀取路徑識別
        /// </summary>
        public string partKey;
    }
}
