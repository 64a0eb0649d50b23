/*
 * SQLite row for a coin shop entry. ToString joins Id, EarnCoin and GoldValue with commas.
 */
using SQLite4Unity3d;

public class Shop_Coin
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string EarnCoin { get; set; }
    public int GoldValue { get; set; }

    public override string ToString()
    {
        return string.Format("{0},{1},{2}", Id, EarnCoin, GoldValue);
    }
}
