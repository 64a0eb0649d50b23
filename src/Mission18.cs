/*
 * Runs a timed coin mission with rockets and a magnet power-up. Awake sets the mission text, loads
 * targetTime into the play menu countdown, configures the power-up pooling and the launchers, and
 * starts the rocket-group coroutine. Each frame, Update shows coins against targetCoins and boosts
 * the car once the target is met while time remains. It decides success or failure only when the
 * countdown runs out, and it respawns the magnet if the magnet falls too far behind the car.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Mission18 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("Launcher")]
    public Launchers launchers;
    //PowerMagnet
    public Transform magnetObject;
    /// <summary>
    /// Magnet position in the car's local space, recomputed each frame; its z is the distance along
    /// the car's forward axis.
    /// </summary>
    private Vector3 relativePos;

    [Header("CollectCoins")]
    public float targetCoins = 500f;

    [Header("Timer")]
    public float targetTime = 50f;
    public float waitRocketsTime = 10f;
    public int noOfRocketsGroups = 3;
    /// <summary>
    /// Distance behind the car, measured along its forward axis, past which an active magnet is
    /// respawned.
    /// </summary>
    public float relativePosZ = 40;



    void Awake()
    {
        //message about levels
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        //set mission information
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        //powerUp Always magnet
        obstaclePooling.powerItem = 1;
        //magnetTimer
        PlayAreaManager.instance.car.magnetTimer = 5f;
        //powerNo for spin car
        PlayAreaManager.instance.car.powerUpNo = 3;
        //actived powerUp items
        obstaclePooling.StartCoroutine("PowerUpItem");

        //launch rockets
        launchers.no_ofGenerate = 5;
        launchers.timeWaitIndicator = 2;
        launchers.timeDelayforGenerate = 3;


        StartCoroutine("RocketsGroup");

        //set target text
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;
    }

    IEnumerator RocketsGroup()
    {
        while (true)
        {
            launchers.StartCoroutine("GenerateRockets");
            noOfRocketsGroups--;

            if (noOfRocketsGroups == 0)
            {
                StopCoroutine("RocketsGroup");
            }
            // With waitRocketsTime 10 and timeDelayforGenerate 3, the groups start 30 seconds
            // apart, and the counter is zero once three groups have launched.
            yield return new WaitForSeconds(waitRocketsTime*launchers.timeDelayforGenerate);
            launchers.no_ofGenerate = 5;

        }
    }
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            //Targets mission
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;

            //Final mission game
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                
                // The booster check keeps this branch from running again every frame while the
                // booster object is active.
                if(PlayAreaManager.instance.car.totalCoins >= targetCoins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    //disabled launchers
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                    // The boost lasts as long as the time already spent: with targetTime 50 and 20
                    // seconds left, boostTimer becomes 50 - 20 = 30.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
                
            }
            else
            {
                // Success is judged only here, when the countdown is no longer positive, so
                // reaching the target early still waits out the timer.
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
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

            //magnet
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(magnetObject.position);
            // For example, a relativePos.z of -45 with relativePosZ 40 means the active magnet is
            // 45 units behind the car, so a new power-up is spawned.
            if (relativePos.z < -relativePosZ && magnetObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }

        }
    }
}
