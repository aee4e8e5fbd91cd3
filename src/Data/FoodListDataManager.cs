/*
 * Singleton table of FoodListData rows keyed by int, filled through Init.
 */
using EvtaRio.Library;

namespace Pet.Data
{
    public class FoodListDataManager : StaticBase<int, FoodListData, FoodListDataManager>
    {
       
    }
}
