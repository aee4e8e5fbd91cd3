/*
 * Singleton table of GameListData rows keyed by int, filled through Init.
 */
using EvtaRio.Library;

namespace Pet.Data
{
    public class GameListDataManager : StaticBase<int, GameListData, GameListDataManager>
    {
       
    }
}
