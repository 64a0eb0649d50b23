/*
 * Keeps a road of pooled obstacles and pick-ups ahead of the player's car. Obstacle prefabs are
 * split into numbered groups: SpawnObstacle steps through the groups in turn, and RandObstacle
 * draws from the current group without repeats until the group is empty, then refills it. Start
 * places three obstacles and schedules a fuel tank. Update adds three more each time the car
 * passes the marker position, and it respawns a fuel tank that has fallen behind. Mission scripts
 * pick the power-up slot through powerItem and start PowerUpItem for a one-time spawn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// randomNumber is the shrinking pool still to be drawn for one group, and constantNumber keeps the
/// full group to refill it from.
/// </summary>
[System.Serializable]
public class randomNumberList
{
    public List<int> randomNumber = new List<int>();
    public List<int> constantNumber = new List<int>();
}

public class ObstaclePooling : MonoBehaviour
{
    [Header("MissionPooling")]
    public float lastObsticleZPos=80;
    /// <summary>
    /// The z the car must pass before the next batch of three obstacles is placed.
    /// </summary>
    public float NearestObsticleZPos;
    /// <summary>
    /// The distance behind the camera at which an Obstacle disables itself.
    /// </summary>
    public const int obstacleDisable = 66;
    public float minDistance = 20, maxDistance = 25;
    public GameObject[] Obstacle;
    /// <summary>
    /// Slot 5 is the fuel tank, and powerItem chooses the slot that SpawnPowerUps uses, so at least
    /// six entries are needed.
    /// </summary>
    public GameObject[] powerUpObjects;
    public GameObject Car;
    public float   powerTimer = 3;
    public float fuelTankTimer = 10;
    public int powerItem;
    private GameObject obj;

    private int random = -1;
    public int maxRandom = 9;
    public List<randomNumberList> randomNumberLists = new List<randomNumberList>();
    private int randomIndex;
    private int result;


    private Vector3 relativePos;
    public float relativePosZ = 40;
    void Start()
    {
        GenerateList();
        Car = PlayAreaManager.instance.playerCar;
        // The first trigger is the starting z itself; with 80 and gaps of 20 to 25, the first
        // three obstacles land between 100 and 105, 120 and 130, and 140 and 155.
        NearestObsticleZPos = lastObsticleZPos;
        lastObsticleZPos += UnityEngine.Random.Range(minDistance, maxDistance);
        SpawnObstacle(lastObsticleZPos);
        lastObsticleZPos += UnityEngine.Random.Range(minDistance, maxDistance);
        SpawnObstacle(lastObsticleZPos);
        lastObsticleZPos += UnityEngine.Random.Range(minDistance, maxDistance);
        SpawnObstacle(lastObsticleZPos);

        StartCoroutine("FuelTankGenerate");

    }
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            if (Car.transform.position.z > NearestObsticleZPos)
            {
                lastObsticleZPos += UnityEngine.Random.Range(minDistance, maxDistance);
                SpawnObstacle(lastObsticleZPos);
                // The marker becomes the first of the new three, so the next batch is placed as
                // soon as the car passes it.
                NearestObsticleZPos = lastObsticleZPos;
                lastObsticleZPos += UnityEngine.Random.Range(minDistance, maxDistance);
                SpawnObstacle(lastObsticleZPos);
                lastObsticleZPos += UnityEngine.Random.Range(minDistance, maxDistance);
                SpawnObstacle(lastObsticleZPos);
            }




            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(powerUpObjects[5].transform.position);
            if (relativePos.z < -relativePosZ && powerUpObjects[5].gameObject.activeSelf)
            {
                SpawnFuelTank();
            }

        }

    }


    IEnumerator PowerUpItem()
    {
        yield return new WaitForSeconds(powerTimer);
        SpawnPowerUps();
        StopCoroutine("PowerUpItem");
    }
    IEnumerator FuelTankGenerate()
    {
        yield return new WaitForSeconds(fuelTankTimer);
        SpawnFuelTank();
        StopCoroutine("FuelTankGenerate");
    }
    public void SpawnPowerUps()
    {
        float x, y, z;
        y = 0;
        // Power-ups appear at ground level, 66 to 115.5 units beyond the farthest placed obstacle.
        z = lastObsticleZPos + Random.Range(66f, 115.5f);
        x = Random.Range(15, -15);
        
        powerUpObjects[powerItem].transform.position = new Vector3(x, y, z);
        powerUpObjects[powerItem].SetActive(true);
    }
    public void SpawnFuelTank()
    {
        float x, y, z;
        y = 0;
        // The fuel tank instead goes 66 to 115.5 units behind the farthest placed obstacle.
        z = lastObsticleZPos - Random.Range(66f, 115.5f);
        x = Random.Range(15, -15);
        
        powerUpObjects[5].transform.position = new Vector3(x, y, z);
        powerUpObjects[5].SetActive(true);
    }
    GameObject RandObstacle(int caseNo)
    {
        if (randomNumberLists[caseNo].randomNumber.Count > 1)
        {
            // The int overload of Random.Range excludes its upper bound, so the last entry stays
            // in the list until it is the only one left.
            randomIndex = UnityEngine.Random.Range(0, randomNumberLists[caseNo].randomNumber.Count - 1);
            result = randomNumberLists[caseNo].randomNumber[randomIndex];
            randomNumberLists[caseNo].randomNumber.Remove(result);
            return this.Obstacle[result];
        }
        else
        {
            result = randomNumberLists[caseNo].randomNumber[0];
            randomNumberLists[caseNo].randomNumber.Remove(result);
            // When one entry remains, it is drawn and the whole group is copied back, so every
            // obstacle in a group is used once in a cycle before the group refills.
            for (int i = 0; i < randomNumberLists[caseNo].constantNumber.Count; i++)
            {
                randomNumberLists[caseNo].randomNumber.Add(randomNumberLists[caseNo].constantNumber[i]);
            }
        }

        return this.Obstacle[result];
    }

    #region SpawnObstacle
    void SpawnObstacle(float zPosition)
    {
        // Groups are used in order from 0 to maxRandom and then wrap; with the default 9, groups 0
        // to 9 cycle.
        random++;

        if (random > maxRandom)
        {
            random = 0;
        }
        obj = RandObstacle(random);
        obj.SetActive(true);

        obj.transform.position = new Vector3(0, 0, zPosition);
    }

    /// <summary>
    /// Builds twelve groups over obstacle indices 0 to 50, so randomNumberLists needs at least
    /// twelve entries and Obstacle needs at least 51.
    /// </summary>
    void GenerateList()
    {
        int j;
        j = 0;
        for (int i = 0; i <= 4; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }

        j++;
        for (int i = 5; i <= 8; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 9; i <= 12; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 13; i <= 17; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 18; i <= 21; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 22; i <= 26; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 27; i <= 30; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 31; i <= 34; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 35; i <= 37; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 38; i <= 41; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 42; i <= 45; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
        j++;
        for (int i = 46; i <= 50; i++)
        {
            randomNumberLists[j].randomNumber.Add(i);
            randomNumberLists[j].constantNumber.Add(i);
        }
    }
    #endregion
}
