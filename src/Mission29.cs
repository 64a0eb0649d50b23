/*
 * Runs a timed mission whose target is the car's totalShield count, with rocket waves. Awake
 * writes the mission text to the play, pause and failed panels, starts the countdown at
 * targetTime, sets up the obstacle pool and launcher, and starts RocketsGroup, which fires a set
 * number of rocket groups spaced apart in time. Update runs only while the static gamestart flag
 * is set. It refreshes the shield counter, boosts the car once the target is met with time left,
 * opens the completed or failed panel when the timer runs out, and respawns the shield pickup once
 * it falls behind the car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mission29 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("Launcher")]
    public Launchers launchers;

    public Transform shieldObject;
    private Vector3 relativePos;

    [Header("CollectJems")]
    public float targetJems = 2;

    [Header("Timer")]
    public float targetTime = 50;
    /// <summary>
    /// How far behind the car, in the car's local z, the active shield pickup may fall before it is
    /// spawned again.
    /// </summary>
    public float relativePosZ = 40f;
    /// <summary>
    /// Multiplied by launchers.timeDelayforGenerate to get the pause between rocket groups. With
    /// the values set in Awake this is 10 * 3 = 30 seconds.
    /// </summary>
    public float waitRocketsTime = 10f;
    /// <summary>
    /// Counted down once per group, and the stop is requested when it reaches exactly 0. A starting
    /// value of 0 or less never reaches 0 through the decrement.
    /// </summary>
    public int noOfRocketsGroups = 3;
    private void Awake()
    {
        //Mission Compleat Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);   //1 == Mode
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;


        // Mission Obstacle Message
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        //ObstaclePooling
        obstaclePooling.powerItem = 3;
        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 2;
        // Pool fields are assigned before PowerUpItem starts, because a coroutine runs up to its
        // first yield as soon as it is started.
        obstaclePooling.StartCoroutine("PowerUpItem");

        //rockets
        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2;
        launchers.timeDelayforGenerate = 3;
        // Launcher fields are set first because RocketsGroup launches a group on its first pass,
        // before any yield.
        StartCoroutine("RocketsGroup");

        //Timer
        PlayAreaManager.instance.playMenu.isTimer = true;

        //Call Jems counter
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString()
                    + "/" + targetJems.ToString();
        // Fill is shields over target, so 1 of 2 gives 0.5. targetJems must not be 0, or the ratio
        // is not finite.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;
    }

    IEnumerator RocketsGroup()
    {
        while (true)
        {
            // Each pass starts one GenerateRockets run on the launcher's own component, so it runs
            // alongside this loop rather than inside it.
            launchers.StartCoroutine("GenerateRockets");
            noOfRocketsGroups--;
            // With the default of 3 groups, the counter hits 0 on the third pass, after the third
            // launch.
            if (noOfRocketsGroups == 0)
                StopCoroutine("RocketsGroup");
            yield return new WaitForSeconds(waitRocketsTime * launchers.timeDelayforGenerate);
            // Puts the per-group rocket count back to 5 before the next group starts.
            launchers.no_ofGenerate = 5;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // gamestart is cleared when the mission is completed or failed, which stops this block on
        // later frames.
        if (PlayAreaManager.gamestart)
        {
            //Call Jems counter
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() 
                        + "/" + targetJems.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;

            //time
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // The booster check keeps the boost from being restarted on every frame while it
                // is already active.
                if (PlayAreaManager.instance.car.totalShield >= targetJems && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // The boost lasts as long as the time already used. With targetTime 50 and the
                    // counter at 30, boostTimer is 20.
                    PlayAreaManager.instance.car.boostTimer = (targetTime - PlayAreaManager.instance.playMenu.timerCounter);
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // Reached when the counter is 0 or less. A shield count at or above the target
                // completes the mission, and anything less fails it.
                if (PlayAreaManager.instance.car.totalShield >= targetJems)
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }
                else
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }

            //Power up item
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            // InverseTransformPoint places the shield in the car's local space. A z below -40
            // means the still-active pickup is more than 40 units behind the car, so the pool
            // spawns power-ups again.
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
