/*
 * SQLite row for one chosen mission slot, holding its target, progress and reward. ToString joins
 * its eight columns with commas, and ExistingDBScript reads them back by index 0 to 7.
 */
using SQLite4Unity3d;

public class Mission_Selected
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string Msg { get; set; }
    public int Target { get; set; }
    public int Achieve { get; set; }
    public int ClaimGC { get; set; }
    public int ClaimAmount { get; set; }
    public int Challenge_Id { get; set; }
    public string ClaimOrNot { get; set; }

    public override string ToString()
    {
        return string.Format("{0},{1},{2},{3},{4},{5},{6},{7}", Id, Msg, Target, Achieve, ClaimGC, ClaimAmount, Challenge_Id, ClaimOrNot);
    }
}
