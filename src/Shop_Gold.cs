using SQLite4Unity3d;

/// <summary>
/// ToString order gives the column indices for GetShop_GoldInfo: 1 gold amount, 2 price.
/// </summary>
public class Shop_Gold
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public int Gold { get; set; }
    public string Price { get; set; }

    public override string ToString()
    {
        return string.Format("{0},{1},{2}", Id, Gold, Price);
    }
}
