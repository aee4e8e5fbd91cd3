/*
 * Singleton table of IAPListData rows keyed by int, filled through Init.
 */
using EvtaRio.Library;

namespace Pet.Data
{
    public class IAPListDataManager : StaticBase<int, IAPListData, IAPListDataManager>
    {

    }
}
