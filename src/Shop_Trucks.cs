using SQLite4Unity3d;

/// <summary>
/// ToString order gives the column indices for GetShop_Trucks: 1 price, 2 purchased, 3 damage,
/// 4 health, 5 speed, 6 fuel. Row 0 is the truck the player starts with.
/// </summary>
public class Shop_Trucks
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public int GoldValue { get; set; }
    public int Purchased { get; set; }
    public string Damage { get; set; }
    public string Health { get; set; }
    public string Speed { get; set; }
    public string Fuel { get; set; }

    public override string ToString()
    {
        return string.Format("{0},{1},{2},{3},{4},{5},{6}", Id, GoldValue, Purchased, Damage, Health, Speed, Fuel);
    }
}
