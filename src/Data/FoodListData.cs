/*
 * Food table row. Time is in hours, and TimeToHourSeconds converts it to seconds.
 */
namespace Pet.Data
{
    public class FoodListData
    {
        const long HOUR = 3600L;

        public int ID;
        public int NameID;
        public int Money;
        public int Energy;
        public int Life;
        public long Time;
        /// <summary>
        /// Multiplies by 3600, so a Time of 2 gives 7200 seconds.
        /// </summary>
        public long TimeToHourSeconds()
        {
            return Time * HOUR;
        }
    }
}
