/*
 * SQLite row for one daily mission. ToString joins its six columns with commas in declaration
 * order, so callers can split the text and read a column by index.
 */
using SQLite4Unity3d;

public class Daily_Mission
{
    [PrimaryKey, AutoIncrement]
    public int Id { get; set; }
    public string Mission_Msg { get; set; }
    public int Mission_Target { get; set; }
    public int Claim_Coin { get; set; }
    public int Claim_FuelTank { get; set; }
    public int Challenge_Id { get; set; }

    public override string ToString()
    {
        return string.Format("{0},{1},{2},{3},{4},{5}", Id, Mission_Msg, Mission_Target, Claim_Coin, Claim_FuelTank, Challenge_Id);
    }
}
