/*
 * Singleton table of ConfigData rows keyed by string, filled through Init.
 */
using EvtaRio.Library;

namespace Pet.Data
{
    public class ConfigDataManager : StaticBase<string, ConfigData, ConfigDataManager>
    {
       
    }
}
