/*
 * Drives a boss that stays a set distance ahead of the player's car, drifts sideways and switches
 * between rocket and laser attacks. Awake maps the stored missions 40, 50 and 60 onto 10, 20 and
 * 30, and that number picks the pattern in every attack branch. Start launches the Attack loop,
 * which waits waitTime seconds and then flips attackMode after each full round. playAnimation
 * opens the boss after 10 seconds and starts the sideways target picker. FixedUpdate and
 * CheckPaths both read the shared randomXPosition, and Blast breaks the boss into loose physics
 * pieces.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SWS;
using UnityEngine.UI;
using System;

public class Boss : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can reach the boss; a second Boss in the scene would overwrite
    /// it.
    /// </summary>
    public static Boss instance;
    private Transform car;
    /// <summary>
    /// Starts as the boss's own local position and takes the car's position only once the car's z
    /// passes it, so it never moves backward in z.
    /// </summary>
    private Vector3 carPos;
    private Vector3 bossPos;
    public Animation bossOpen;
    public GameObject[] meshObjects;

    private int missionNo;

    [Header("BossWheels")]
    public Transform[] wheels;

    [Header("Rocket")]
    public int pathNo = 0;
    public PathManager[] pathManagers;
    public splineMove splineMoveRocket_1, splineMoveRocket_2;
    /// <summary>
    /// Index orders into pathManagers for the rocket rounds of missions 20 and 30; every entry must
    /// be below pathManagers.Length.
    /// </summary>
    public List<int> mission_20 = new List<int> { 2, 1, 3, 0, 4 };
    public List<int> mission_30 = new List<int> { 2, 1, 3, 0, 4 };

    public List<PathManager> pathLists = new List<PathManager>();

    public float waitTime = 10;

    [Header("Laser")]
    public LaserBoss[] smallLaser;
    public LaserBoss[] bigLaser;
    public int laserNo = 0;
    /// <summary>
    /// Sideways target between -13 and 13, replaced every 5 seconds; FixedUpdate eases toward it
    /// and CheckPaths compares it with ±10.
    /// </summary>
    public float randomXPosition;
    private float bossXPosition;


    public ParticleSystem sadEmoji;

    public enum mode
    {
        laser, rocket
    }

    public mode attackMode = mode.rocket;
    [Header("Boss")]
    public bool isRunning = true;
    public int bossLife = 100;

    /// <summary>
    /// Distance the boss keeps ahead of carPos along z.
    /// </summary>
    public float zPos = 50;
    /// <summary>
    /// Used in Blast both as each piece's rigidbody mass and, doubled, as each component of the
    /// push force.
    /// </summary>
    private float force = 4;
    public float wheelSpeed = 500;

    private void Awake()
    {
        instance = this;
        // GetInt returns 0 when the key is missing, and 0 matches none of the mission branches.
        missionNo = PlayerPrefs.GetInt("Mission");

        // Missions 40, 50 and 60 reuse the boss patterns of 10, 20 and 30.
        if (missionNo.Equals(40))
        {
            missionNo = 10;
        }
        else if (missionNo.Equals(50))
        {
            missionNo = 20;
        }
        else if (missionNo.Equals(60))
        {
            missionNo = 30;
        }
    }
    private void Start()
    {
        // Both loops are started by name, so the same strings can stop them.
        StartCoroutine("Attack");
        car = PlayAreaManager.instance.car.transform;
        carPos = transform.localPosition;
        StartCoroutine("playAnimation");
    }

    private IEnumerator playAnimation()
    {
        yield return new WaitForSeconds(10);
        bossOpen.Play();
        StartCoroutine("randomXPositionMovement");
        StopCoroutine("playAnimation");
        // Rebuilds pathLists in the mission's rocket order so CheckPaths can later drop or restore
        // paths 0 and 4.
        if (missionNo.Equals(20))
        {
            pathLists.Clear();
            for (int i = 0; i < mission_20.Count; i++)
            {
                pathLists.Add(pathManagers[mission_20[i]]);

            }
        }
        else if (missionNo.Equals(30))
        {
            pathLists.Clear();
            for (int i = 0; i < mission_30.Count; i++)
            {
                pathLists.Add(pathManagers[mission_30[i]]);

            }
        }
    }

    private IEnumerator randomXPositionMovement()
    {
        while (true)
        {
            yield return new WaitForSeconds(5);
            // Both ends of the float range can be returned.
            randomXPosition = UnityEngine.Random.Range(-13f, 13f);
        }
    }


    private void RotateWheels()
    {
        if (wheels.Length > 0)
        {
            for (int i = 0; i < wheels.Length; i++)
            {
                // Spins about local x at wheelSpeed degrees per second, e.g. 500 × 0.02 s gives 10
                // degrees per step.
                wheels[i].Rotate(wheelSpeed * Time.deltaTime, 0, 0);
            }
        }
    }

    private void FixedUpdate()
    {
        if (PlayAreaManager.gamestart && isRunning)
        {
            // Only forward progress counts, so the wheels turn only on steps where the car gained
            // z.
            if (car.localPosition.z > carPos.z)
            {
                carPos = car.localPosition;

                RotateWheels();
            }
            // Closes deltaTime × 0.2 of the remaining gap each step: with a 0.02 s step and a
            // target 10 units away, the boss moves 0.04 units.
            bossXPosition = Mathf.Lerp(bossXPosition, randomXPosition, Time.deltaTime * .2f);
            // Keeps its own y and sits zPos ahead of the furthest car z, e.g. car at 120 with zPos
            // 50 puts the boss at 170.
            bossPos = new Vector3(bossXPosition, transform.localPosition.y, carPos.z + zPos);
            transform.localPosition = bossPos;

        }
    }

    private IEnumerator Attack()
    {
        yield return new WaitForSeconds(waitTime);
        while (true)
        {

            if (attackMode == mode.laser)
            {
                // Every laser round first switches all lasers off, so only the chosen ones run.
                foreach (var item in bigLaser)
                {
                    item.isRunning = false;
                }
                foreach (var item in smallLaser)
                {
                    item.isRunning = false;
                }

                if (missionNo.Equals(10))
                {
                    yield return new WaitForSeconds(2);
                    // Each chosen laser runs at scale 30 for 1.5 s, then grows to 630 for 2 s.
                    smallLaser[laserNo].scaleValue = 30;
                    bigLaser[laserNo].scaleValue = 30;

                    smallLaser[laserNo].isRunning = true;
                    bigLaser[laserNo].isRunning = true;
                    yield return new WaitForSeconds(1.5f);

                    smallLaser[laserNo].scaleValue = 630;
                    bigLaser[laserNo].scaleValue = 630;
                    yield return new WaitForSeconds(2);

                    // Mission 10 fires one index per round and goes back to rockets after the last
                    // one.
                    laserNo++;
                    if (laserNo >= bigLaser.Length)
                    {
                        laserNo = 0;
                        attackMode = mode.rocket;
                        yield return new WaitForSeconds(2);
                        // Only the last index is still on at this point, so it alone is switched
                        // off.
                        smallLaser[smallLaser.Length - 1].isRunning = false;
                        bigLaser[bigLaser.Length - 1].isRunning = false;
                    }
                }
                else if (missionNo.Equals(20))
                {
                    // Fires neighbours laserNo and laserNo + 1 together. The round ends at Length
                    // - 1 so laserNo + 1 stays in range, e.g. 4 lasers give rounds 0-1, 1-2, 2-3.
                    yield return new WaitForSeconds(2);
                    smallLaser[laserNo].scaleValue = 30;
                    bigLaser[laserNo].scaleValue = 30;

                    smallLaser[laserNo + 1].scaleValue = 30;
                    bigLaser[laserNo + 1].scaleValue = 30;

                    smallLaser[laserNo].isRunning = true;
                    bigLaser[laserNo].isRunning = true;

                    smallLaser[laserNo + 1].isRunning = true;
                    bigLaser[laserNo + 1].isRunning = true;
                    yield return new WaitForSeconds(1.5f);

                    smallLaser[laserNo].scaleValue = 630;
                    bigLaser[laserNo].scaleValue = 630;

                    smallLaser[laserNo + 1].scaleValue = 630;
                    bigLaser[laserNo + 1].scaleValue = 630;

                    yield return new WaitForSeconds(2);

                    laserNo++;
                    if (laserNo >= bigLaser.Length - 1)
                    {
                        attackMode = mode.rocket;
                        laserNo = 0;
                        yield return new WaitForSeconds(2);
                        foreach (var item in bigLaser)
                        {
                            item.isRunning = false;
                        }
                        foreach (var item in smallLaser)
                        {
                            item.isRunning = false;
                        }

                    }
                }
                else if (missionNo.Equals(30))
                {
                    // Same two-neighbour pattern and end limit as mission 20.
                    yield return new WaitForSeconds(2);
                    smallLaser[laserNo].scaleValue = 30;
                    bigLaser[laserNo].scaleValue = 30;

                    smallLaser[laserNo + 1].scaleValue = 30;
                    bigLaser[laserNo + 1].scaleValue = 30;

                    smallLaser[laserNo].isRunning = true;
                    bigLaser[laserNo].isRunning = true;

                    smallLaser[laserNo + 1].isRunning = true;
                    bigLaser[laserNo + 1].isRunning = true;
                    yield return new WaitForSeconds(1.5f);

                    smallLaser[laserNo].scaleValue = 630;
                    bigLaser[laserNo].scaleValue = 630;

                    smallLaser[laserNo + 1].scaleValue = 630;
                    bigLaser[laserNo + 1].scaleValue = 630;

                    yield return new WaitForSeconds(2);

                    laserNo++;
                    if (laserNo >= bigLaser.Length - 1)
                    {
                        attackMode = mode.rocket;
                        laserNo = 0;
                        yield return new WaitForSeconds(2);
                        foreach (var item in bigLaser)
                        {
                            item.isRunning = false;
                        }
                        foreach (var item in smallLaser)
                        {
                            item.isRunning = false;
                        }

                    }
                }

            }
            else if (attackMode == mode.rocket)
            {
                yield return new WaitForSeconds(2);
                // Runs before each rocket so pathLists matches the current sideways target.
                CheckPaths();
                if (missionNo.Equals(10))
                {
                    // Mission 10 walks pathManagers in stored order, one rocket per round.
                    splineMoveRocket_1.pathContainer = pathManagers[pathNo];
                    splineMoveRocket_1.gameObject.SetActive(true);

                    splineMoveRocket_1.StartMove();
                    pathNo += 1;
                    if (pathNo >= pathManagers.Length)
                    {
                        attackMode = mode.laser;
                        pathNo = 0;
                    }
                    // Three-second gap before the next rocket round.
                    yield return new WaitForSeconds(3);

                }
                else if (missionNo.Equals(20))
                {
                    // {2,1,3,0,4}
                    splineMoveRocket_1.pathContainer = pathManagers[mission_20[pathNo]];
                    // pathNo counts up to pathManagers.Length while indexing mission_20, so that
                    // list needs at least that many entries.
                    splineMoveRocket_1.gameObject.SetActive(true);
                    splineMoveRocket_1.StartMove();
                    pathNo += 1;
                    if (pathNo >= pathManagers.Length)
                    {
                        attackMode = mode.laser;
                        pathNo = 0;
                    }

                    yield return new WaitForSeconds(3);
                }
                else if (missionNo.Equals(30))
                {
                    // { 2, 1, 3, 0, 4}
                    splineMoveRocket_1.pathContainer = pathManagers[mission_20[pathNo]];
                    // Two rockets fly half a second apart: the first on the path from mission_20
                    // for this round, the second on the path from mission_30.
                    splineMoveRocket_1.gameObject.SetActive(true);
                    splineMoveRocket_1.StartMove();
                    yield return new WaitForSeconds(.5f);

                    splineMoveRocket_2.pathContainer = pathManagers[mission_30[pathNo]];
                    splineMoveRocket_2.gameObject.SetActive(true);
                    splineMoveRocket_2.StartMove();
                    pathNo += 1;
                    if (pathNo >= pathManagers.Length)
                    {
                        attackMode = mode.laser;
                        pathNo = 0;
                    }

                    yield return new WaitForSeconds(3);
                }
            }

        }
    }

    private void CheckPaths()
    {


        // Near an edge the outer path on that side leaves pathLists; back inside ±10, paths 0 and
        // 4 are appended again if absent. Needs at least five pathManagers.
        if (randomXPosition <= -10)
        {
            if (pathLists.Contains(pathManagers[0]))
            {
                pathLists.Remove(pathManagers[0]);
            }
        }
        else if (randomXPosition >= 10)
        {
            if (pathLists.Contains(pathManagers[4]))
            {
                pathLists.Remove(pathManagers[4]);
            }
        }
        else
        {
            if (!pathLists.Contains(pathManagers[0]))
            {
                pathLists.Add(pathManagers[0]);
            }
            if (!pathLists.Contains(pathManagers[4]))
            {
                pathLists.Add(pathManagers[4]);
            }
        }
    }


    /// <summary>
    /// Switches every laser off without touching laserNo or attackMode.
    /// </summary>
    public void StopLaser()
    {
        foreach (var item in bigLaser)
        {
            item.isRunning = false;
        }
        foreach (var item in smallLaser)
        {
            item.isRunning = false;
        }
    }

    /// <summary>
    /// Moves to the next laser index from outside the Attack loop. It uses the same end limits as
    /// Attack: Length for mission 10 and Length - 1 for 20 and 30.
    /// </summary>
    public void checkLaser()
    {
        laserNo++;
        StopLaser();
        if (missionNo.Equals(10))
        {
            if (laserNo >= bigLaser.Length)
            {
                attackMode = mode.rocket;
                laserNo = 0;
            }
        }
        else if (missionNo.Equals(20))
        {
            if (laserNo >= bigLaser.Length - 1)
            {
                attackMode = mode.rocket;
                laserNo = 0;
            }
        }
        else if (missionNo.Equals(30))
        {
            if (laserNo >= bigLaser.Length - 1)
            {
                attackMode = mode.rocket;
                laserNo = 0;
            }
        }
    }

    public void Blast()
    {
        // The boss body stops colliding and simulating, so only the pieces below react.
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;

        for (int i = 0; i < meshObjects.Length; i++)
        {
            // Each piece gets its own collider and a rigidbody of mass 4 pushed by (8, 8, 8);
            // layer 2 is Unity's Ignore Raycast layer.
            meshObjects[i].gameObject.AddComponent<BoxCollider>();
            meshObjects[i].gameObject.AddComponent<Rigidbody>().mass = force;
            meshObjects[i].gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(force * 2, force * 2, force * 2), ForceMode.Force);
            meshObjects[i].gameObject.layer = 2;
        }
        for (int i = 0; i < wheels.Length; i++)
        {
            wheels[i].gameObject.AddComponent<BoxCollider>();
            wheels[i].gameObject.AddComponent<Rigidbody>().mass = force;
            wheels[i].gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(force * 2, force * 2, force * 2), ForceMode.Force);
            wheels[i].gameObject.layer = 2;
        }
        ExistingDBScript.Instance.Challenge_Count(11, 1);
    }
}
