using SQLite4Unity3d;

/// <summary>
/// ToString order gives the column indices for GetShop_FuelInfo: 1 tanks, 2 gold price.
/// </summary>
public class Shop_FuelTank
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public int FuelTank { get; set; }
    public int GoldValue { get; set; }

    public override string ToString()
    {
        return string.Format("{0},{1},{2}", Id, FuelTank, GoldValue);
    }
}
