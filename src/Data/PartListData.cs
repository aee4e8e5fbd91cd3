/*
 * Row shape shared by every per-part table, each of which loads its own rows of this type. It
 * holds an ID, a TargetAmount and fixed numbered int columns: twelve for Food and ten each for
 * Work and Game. The columns are separate fields rather than arrays, so any code walking them must
 * name each field.
 */
namespace Pet.Data
{
    public class PartListData
    {
        public int ID;
        public int TargetAmount;

        public int Food_1;
        public int Food_2;
        public int Food_3;
        public int Food_4;
        public int Food_5;
        public int Food_6;
        public int Food_7;
        public int Food_8;
        public int Food_9;
        public int Food_10;
        public int Food_11;
        public int Food_12;

        public int Work_1;
        public int Work_2;
        public int Work_3;
        public int Work_4;
        public int Work_5;
        public int Work_6;
        public int Work_7;
        public int Work_8;
        public int Work_9;
        public int Work_10;

        public int Game_1;
        public int Game_2;
        public int Game_3;
        public int Game_4;
        public int Game_5;
        public int Game_6;
        public int Game_7;
        public int Game_8;
        public int Game_9;
        public int Game_10;
    }
}
