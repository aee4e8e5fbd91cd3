namespace Pet.Data
{
    public class WorkListData
    {
        /// <summary>
        /// Time is stored in hours. For example, 3 becomes 10800 seconds.
        /// </summary>
        const long HOUR = 3600L;

        public int ID;
        public int NameID;
        public int Money;
        public int Energy;
        public int Loyalty;
        public int Time;

        public long TimeToHourSeconds()
        {
            return Time * HOUR;
        }
    }
}
