/*
 * Game table row. Time holds hours and is converted to seconds on request.
 */
namespace Pet.Data
{
    public class GameListData
    {
        const long HOUR = 3600L;

        public int ID;
        public int NameID;
        public int Money;
        public int Energy;
        public int Loyalty;
        public int Time;

        /// <summary>
        /// The int Time is widened to long before multiplying, so 3 gives 10800.
        /// </summary>
        public long TimeToHourSeconds()
        {
            return Time * HOUR;
        }
    }
}
