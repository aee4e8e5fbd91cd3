/*
 * Singleton table of LocalizedTextData rows keyed by int, filled through Init.
 */
using EvtaRio.Library;

namespace Pet.Data
{
    public class LocalizedTextDataManager : StaticBase<int, LocalizedTextData, LocalizedTextDataManager>
    {
       
    }
}
