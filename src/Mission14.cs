/*
 * Runs a timed coin mission. Awake posts the mission text on three panels, sets the countdown and
 * configures the pool and car, then starts the power-up and rocket coroutines by name. Each Update
 * while gamestart is set shows totalCoins against targetCoins. If the target is met before time
 * runs out, it stops the rockets and boosts the car. At zero it shows the complete or failed
 * panel. The magnet pickup is respawned through the pool once it falls more than relativePosZ
 * behind the car.
 */
using UnityEngine;

//Mission 29 Collect Coins with Magnet
public class Mission14 : MonoBehaviour
{ 
    [Header("Mission")]
    public int missionNo;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;
    [Header("CollectCoins")]
    public float targetCoins = 500;
    [Header("Timer")]
    public float targetTime = 50;
    public float relativePosZ = 40;
    public Transform magnetObject;
    Vector3 relativePos;
    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        obstaclePooling.powerItem = 1;
        // Besides choosing pool item 1, this mission sets the car's magnetTimer to 5 and powerUpNo
        // to 2.
        PlayAreaManager.instance.car.magnetTimer = 5;
        PlayAreaManager.instance.car.powerUpNo = 2;
        obstaclePooling.StartCoroutine("PowerUpItem");
        launchers.timeDelayforGenerate = 15;
        launchers.StartCoroutine("GenerateRockets");
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/"+targetCoins.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/"+targetCoins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins 
                    && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    // The disabled launchers object is the one on PlayAreaManager, reached
                    // separately from the launchers field used in Awake.
                    this.StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // Elapsed time becomes the boost length: 50 minus 12 seconds left gives 38.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // Reached only when timerCounter is zero or below; meeting the goal exactly (500
                // of 500) still completes.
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
            // Local z below -relativePosZ means the magnet is more than that many units behind the
            // car along its forward axis.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(magnetObject.position);
            if (relativePos.z < -relativePosZ && magnetObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }

}
