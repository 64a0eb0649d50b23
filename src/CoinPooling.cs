/*
 * Places pooled objects from the Obstacle array along the road ahead of the player car by moving
 * existing objects rather than creating new ones, and on a timer moves a single bomb pickup into
 * view. Start fills an index bag and places two objects. Update places three more each time the
 * car passes the marker z. SpawnCoin draws indices from the bag without repeats until it empties.
 * BombPickup chains into PowerUpItem, which calls SpawnPowerUps, and other classes restart
 * BombPickup by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinPooling : MonoBehaviour
{
    [Header ("BossMissionPooling")]
    public float NearestObsticleZPos;
    public GameObject[] Obstacle;
    public GameObject Car;
    private GameObject obj;

    public float lastObsticleZPos = 80f;
    public float minDistance = 20f;
    public float maxDistance = 25f;
    public List<int> coinList = new List<int>();
    public List<int> randomCoinList = new List<int>();


    [Header ("Bomb")]
    // power up
    public GameObject powerUpBomb;
    public float powerTimer = 3;
    public float waitTime = 13;

    void Start()
    {
        Car = PlayAreaManager.instance.playerCar;

        for (int i = 0; i < Obstacle.Length; i++)
        {
            coinList.Add(i);
        }
        // The copy works as a draw-without-replacement bag of indices and is refilled from
        // coinList once every index has been drawn.
        randomCoinList = new List<int>(coinList);
        NearestObsticleZPos = lastObsticleZPos;
        lastObsticleZPos = lastObsticleZPos + Random.Range(minDistance, maxDistance);
        SpawnCoin(lastObsticleZPos);
        lastObsticleZPos = lastObsticleZPos + Random.Range(minDistance, maxDistance);
        SpawnCoin(lastObsticleZPos);
        StartCoroutine("BombPickup");
    }
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            // Worked trace with every gap drawn as 22: Start leaves the marker at 80 and places
            // objects at 102 and 124. Once the car passes 80, objects go to 146, 168 and 190 and
            // the marker becomes 146, so the next batch waits until the car passes 146.
            if (Car.transform.position.z > NearestObsticleZPos)
            {
                lastObsticleZPos = lastObsticleZPos + Random.Range(minDistance, maxDistance);
                SpawnCoin(lastObsticleZPos);
                NearestObsticleZPos = lastObsticleZPos;
                lastObsticleZPos = lastObsticleZPos + Random.Range(minDistance, maxDistance);
                SpawnCoin(lastObsticleZPos);
                lastObsticleZPos = lastObsticleZPos + Random.Range(minDistance, maxDistance);
                SpawnCoin(lastObsticleZPos);
            }
        }
    }

    void SpawnCoin(float zPosition)
    {
        int rand = Random.Range(0, randomCoinList.Count - 1);
        obj = Obstacle[randomCoinList[rand]];
        obj.SetActive(true);
        obj.transform.position = new Vector3(0, 0, zPosition);
        randomCoinList.Remove(randomCoinList[rand]);
        if (randomCoinList.Count == 0)
        {
            randomCoinList = new List<int>(coinList);
        }
    }

    IEnumerator BombPickup()
    {
        // With the defaults the bomb appears 13 s plus PowerUpItem's 3 s, so 16 s after this
        // routine starts.
        yield return new WaitForSeconds(waitTime);
        StartCoroutine ("PowerUpItem");
        StopCoroutine("BombPickup");
    }

    IEnumerator PowerUpItem()
    {
        yield return new WaitForSeconds(powerTimer);
        SpawnPowerUps();
        StopCoroutine ("PowerUpItem");
    }
    public void SpawnPowerUps()
    {
        // The bomb lands 66 to 115.5 units past the furthest placed object, at an x anywhere
        // between -20 and 20.
        float ZPos = lastObsticleZPos+Random.Range(66.0f,115.5f);
        float XPos = Random.Range(20f,-20f);
        powerUpBomb.transform.position = new Vector3(XPos,0,ZPos);
        powerUpBomb.SetActive(true);
    }
}
