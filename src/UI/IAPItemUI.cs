/*
 * Fills one purchase entry at Start: a localized format string filled with IAPID's coin count, and
 * the price stored under "cash_" plus the id (IAPID 2 reads "cash_2"), which must already be in
 * IAPLoader's price table.
 */
using Pet.Data;
using Pet.IAP;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Pet.UI
{
    public class IAPItemUI : MonoBehaviour
    {
        public Text textInfo;
        public Text textPrice;
        public int IAPID;

        // Use this for initialization
        void Start()
        {
            string info = StaticBase<int, LocalizedTextData, LocalizedTextDataManager>.Instance.Find(120002).Text;
            int getCoin = StaticBase<int, IAPListData, IAPListDataManager>.Instance.Find(IAPID).Coin;
            textInfo.text = string.Format(info, getCoin);

            textPrice.text = IAPLoader.Instance.dictItemPrice["cash_" + IAPID];
        }
    }
}
