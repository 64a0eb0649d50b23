/*
 * Runs a timed coin mission with rocket waves. Awake shows the mission text on the three panels
 * and sets the countdown and coin display. It starts the power-up routine on obstaclePooling with
 * a 10-second magnetTimer and starts RocketsGroup, which launches rocket groups through launchers.
 * Update works only while PlayAreaManager.gamestart is set. It refreshes the coin counter and
 * boosts the car if targetCoins is reached with time left. At zero time it completes or fails by
 * coin total, and it spawns power-ups once the shield is far behind the car.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Mission59 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo = 59;
   
    private string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    public Transform shieldObject;
    private Vector3 relativePos;
    [Header("Launcher")]
    public Launchers launchers;
    [Header("CollectCoins")]
    public float targetCoins = 800f;
    [Header("Timer")]
    public float targetTime = 80f;
    public float relativePosZ=132f;
    public float waitRocketsTime = 7f;
    /// <summary>
    /// Consumed at runtime: each RocketsGroup pass subtracts one, and the routine stops when the
    /// count equals 0, so 7 means seven groups.
    /// </summary>
    public int noOfRocketsGroups=7;

    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
        .instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        // Float division: 400 of 800 coins fills half the bar.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                    PlayAreaManager.instance.car.totalCoins / targetCoins;
        obstaclePooling.powerItem = 1;
        PlayAreaManager.instance.car.magnetTimer = 10f;
        PlayAreaManager.instance.car.powerUpNo = 10f;
        obstaclePooling.StartCoroutine("PowerUpItem"); 
        launchers.no_ofGenerate = 4;
        launchers.timeWaitIndicator = 2f;
        launchers.timeDelayforGenerate=2f;
        StartCoroutine("RocketsGroup");
    }

    /// <summary>
    /// Each pass starts GenerateRockets on launchers, then waits waitRocketsTime ×
    /// timeDelayforGenerate, 14 seconds by default, and restores no_ofGenerate to 4 for the next
    /// group.
    /// </summary>
    IEnumerator RocketsGroup()
    {
        while(true){
        launchers.StartCoroutine("GenerateRockets");
        noOfRocketsGroups--;
        if(noOfRocketsGroups == 0){
            StopCoroutine("RocketsGroup");
        }
        yield return new WaitForSeconds(waitRocketsTime*launchers.timeDelayforGenerate);
        launchers.no_ofGenerate = 4;

        }
    }
    // Update is called once per frame
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager
                    .instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
                    PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 
                                    PlayAreaManager.instance.car.totalCoins / targetCoins;
            if(PlayAreaManager.instance.playMenu.timerCounter > 0f ){
                if(PlayAreaManager.instance.car.totalCoins >= targetCoins && 
                                        !PlayAreaManager.instance.car.booster.activeSelf){
                // Ends RocketsGroup, which runs on this component; the power-up routine on
                // obstaclePooling is not affected.
                StopAllCoroutines();
                PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                // With 80 seconds set and 20 left, boostTimer is 60.
                PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter; 
                PlayAreaManager.instance.car.BoostCar();
            }
            }
            else if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
            {
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.completePanel.CompletedMission();
            }
            else
            {
                PlayAreaManager.gamestart = false;
                PlayAreaManager.instance.failedPanel.FailedMission();
            }
            // Shield position in the car's local space; z below -132 means it is more than 132
            // units behind, and if still active SpawnPowerUps is called.
            relativePos = PlayAreaManager
                         .instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                    obstaclePooling.SpawnPowerUps();
            }
            

        }

    }
}
