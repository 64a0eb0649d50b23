/*
 * SQLite row pairing a city number with a mission count. ToString gives Id, CityNo and
 * MissionCompleted joined by commas.
 */
using SQLite4Unity3d;

public class Mission_Complete
{
    [AutoIncrement, PrimaryKey]
    public int Id { get; set; }
    public int CityNo { get; set; }
    public int MissionCompleted { get; set; }

    public override string ToString()
    {
        return string.Format("{0},{1},{2}", Id, CityNo, MissionCompleted);
    }
}
