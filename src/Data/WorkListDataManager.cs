using EvtaRio.Library;

namespace Pet.Data
{
    public class WorkListDataManager : StaticBase<int, WorkListData, WorkListDataManager>
    {
       
    }
}
