/*
 * Skill row for one Level. Each effect column has a matching _Money column. Effect values are
 * percentages times 100, except UpEnergy.
 */
namespace Pet.Data
{
    public class SkillListData
    {
        public int Level;
        public int Income;
        public int Income_Money;
        public int CostDownM;
        public int CostDownM_Money;
        public int DownAge;
        public int DownAge_Money;
        public int StartMoney;
        public int StartMoney_Money;
        public int UpAge;
        public int UpAge_Money;
        public int UpEnergy;
        public int UpEnergy_Money;
    }
}
