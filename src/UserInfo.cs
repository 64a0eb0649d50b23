using SQLite4Unity3d;

/// <summary>
/// The player's row (Id 0). ToString order gives the column indices for GetUserInfo: 1 name,
/// 2 coins, 3 gold, 4 fuel tanks, 5 total time.
/// </summary>
public class UserInfo
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string Name { get; set; }
    public int Coins { get; set; }
    public int Gold { get; set; }
    public int FuelTanks { get; set; }
    public int TotalTime { get; set; }

    public override string ToString()
    {
        return string.Format("{0},{1},{2},{3},{4},{5}", Id, Name, Coins, Gold, FuelTanks, TotalTime);
    }
}
