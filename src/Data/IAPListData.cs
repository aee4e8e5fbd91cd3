/*
 * In-app purchase row pairing the NTD field with a Coin amount.
 */
namespace Pet.Data
{
    public class IAPListData
    {
        public int NTD;
        public int Coin;
    }
}
