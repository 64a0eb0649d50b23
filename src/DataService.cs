using System.IO;
using System.Linq;
using UnityEngine;
using SQLite4Unity3d;

/// <summary>
/// Wraps one SQLite connection to a database copy kept in the persistent data path.
/// </summary>
public class DataService
{

    private SQLiteConnection _connection;

    public DataService(string DatabaseName)
    {

        string dbPath = string.Format(@"{0}/{1}", Application.persistentDataPath, DatabaseName);
        // The bundled file is copied only when no copy exists, so later bundled changes never
        // replace an existing copy.
        if (!File.Exists(dbPath))
        {
            Debug.Log("Database not in Persistent path");
            // If not, when this is the first time the game is ran, the sqllite database exists in the StreammingAssets folder which is read only.
            // To get this to the persistent path where our App can read and the SQLite plugin can write to it,
            // we first must load the database file into a WWW instance and then save it into the persistent path where
            string loadDB = "jar:file://" + Application.dataPath + "!/assets/" + DatabaseName;
            WWW www = new WWW(loadDB);
            // Blocks the calling thread until loading finishes, so the file is written before the
            // connection opens.
            while (!www.isDone) { }
            // A failed load keeps no copy, so the next launch tries again.
            if (!string.IsNullOrEmpty(www.error)) throw new IOException(www.error);
            // then save to Application.persistentDataPath
            File.WriteAllBytes(dbPath, www.bytes);
            Debug.Log("Database written");

        }

        //open a connection to the database.
        // The Create flag makes an empty database if the file is still missing.
        _connection = new SQLiteConnection(dbPath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);

        Debug.Log("Final PATH: " + dbPath);
    }

    //Select user
    public UserInfo GetUser(int rowID)
    {
        // Returns null when no row has this Id. Callers that call ToString on the result will
        // throw.
        return _connection.Table<UserInfo>().Where(x => x.Id == rowID).FirstOrDefault();
    }

    //Select Shop_Gold
    public Shop_Gold GetGold_Shop(int rowID)
    {
        return _connection.Table<Shop_Gold>().Where(x => x.Id == rowID).FirstOrDefault();
    }

    //Select Shop_FuelTank
    public Shop_FuelTank GetFuelTank_Shop(int rowID)
    {
        return _connection.Table<Shop_FuelTank>().Where(x => x.Id == rowID).FirstOrDefault();
    }

    //Select Shop_Coin
    public Shop_Coin GetCoin_Shop(int rowID)
    {
        return _connection.Table<Shop_Coin>().Where(x => x.Id == rowID).FirstOrDefault();
    }

    //Select Shop_Trucks
    public Shop_Trucks GetTrucks_Shop(int rowID)
    {
        return _connection.Table<Shop_Trucks>().Where(x => x.Id == rowID).FirstOrDefault();
    }

    //Select Mission_Select
    public Mission_Selected GetMissionSelected(int rowID)
    {
        return _connection.Table<Mission_Selected>().Where(x => x.Id == rowID).FirstOrDefault();
    }

    //Select Mission_Complete
    public Mission_Complete GetMissionCompleted(int rowID)
    {
        return _connection.Table<Mission_Complete>().Where(x => x.Id == rowID).FirstOrDefault();
    }

    //Select Mission_Info
    public Mission_Info GetMissionInfo(int rowID)
    {
        return _connection.Table<Mission_Info>().Where(x => x.Id == rowID).FirstOrDefault();
    }

    //Select Mission
    public Daily_Mission GetMission(int rowID)
    {
        return _connection.Table<Daily_Mission>().Where(x => x.Id == rowID).FirstOrDefault();
    }

    //UpdateData 
    public UserInfo UpdateUserData(int idNo, string username, int totalCoins, int totalGold, int totalFuelTanks, int totalSurviveTime)
    {
        var d = new UserInfo { Id = idNo, Name = username, Coins = totalCoins, Gold = totalGold, FuelTanks = totalFuelTanks, TotalTime = totalSurviveTime };
        // Update matches on the primary key and overwrites every column. If no row has that Id,
        // nothing is written.
        _connection.Update(d);
        return d;
    }

    //UpdateTruckData
    public Shop_Trucks UpdateUserTrucks(int idNo, int truckPrice, int purchased, string damage, string health, string speed, string fuel)
    {
        var d = new Shop_Trucks { Id = idNo, GoldValue = truckPrice, Purchased = purchased, Damage = damage, Health = health, Speed = speed, Fuel = fuel };
        _connection.Update(d);
        return d;
    }

    //Create Mission
    public Mission_Selected CreateMission(int id, string msg, int target, int achieve, int claimGC, int claimAmount, int challengeId, string claimOrNot)
    {
        // Id 1 empties the table, so the selected missions must be inserted with id 1 first, then
        // 2 and 3.
        if (id == 1)
        {
            _connection.DropTable<Mission_Selected>();
            _connection.CreateTable<Mission_Selected>();
        }
        var d = new Mission_Selected { Id = id, Msg = msg, Target = target, Achieve = achieve, ClaimGC = claimGC, ClaimAmount = claimAmount, Challenge_Id = challengeId, ClaimOrNot = claimOrNot };
        _connection.Insert(d);
        return d;
    }

    //Update Mission Selected
    public Mission_Selected UpdateMissionSelected(int id, string msg, int target, int achieve, int claimGC, int claimAmount, int challengeId, string claimOrNot)
    {
        // Every column is overwritten, so all fields must carry their current values.
        var d = new Mission_Selected { Id = id, Msg = msg, Target = target, Achieve = achieve, ClaimGC = claimGC, ClaimAmount = claimAmount, Challenge_Id = challengeId, ClaimOrNot = claimOrNot };
        _connection.Update(d);
        return d;
    }

    //Update Mission
    public Mission_Complete UpdateMission(int id, int cityNo, int missionCompleted)
    {
        var d = new Mission_Complete { Id = id, CityNo = cityNo, MissionCompleted = missionCompleted };
        _connection.Update(d);
        return d;
    }

    //Update Mission_Info
    public Mission_Info UpdateMissionStar(int id, string Msg, int star)
    {
        // The message is overwritten too, not only the star.
        var d = new Mission_Info { Id = id, MissionMessage = Msg, Star = star };
        _connection.Update(d);
        return d;
    }

}
