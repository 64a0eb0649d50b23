/*
 * SQLite row for a mission's message and star count. In its ToString text, MissionMessage is at
 * comma column 1.
 */
using SQLite4Unity3d;

public class Mission_Info
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string MissionMessage { get; set; }
    public int Star { get; set; }

    public override string ToString()
    {
        return string.Format("{0},{1},{2}", Id, MissionMessage, Star);
    }
}
