/*
 * Runs a timed coin mission. Awake fills in the mission text, starts the countdown at targetTime,
 * gives the car magnetTimer 5 and powerUpNo 3, and starts the power-up and rocket coroutines by
 * name. During play, Update keeps the coin counter and fill bar current. When the coin goal is met
 * with time left, the rockets are switched off, the timer runs faster and the car is boosted. When
 * time is up, Update chooses between the complete and failed panels. The magnet pickup is
 * respawned through the pool after the car leaves it behind.
 */
using UnityEngine;

public class Mission16 : MonoBehaviour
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
        PlayAreaManager.instance.car.magnetTimer = 5;
        PlayAreaManager.instance.car.powerUpNo = 3;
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
            // Only a positive countdown allows the early finish; at zero or below the else branch
            // settles the mission.
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins 
                    && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    // timerSpeed 5 is handed to the play menu alongside the boost once the goal is
                    // met.
                    this.StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // The boost lasts as long as the time spent so far: targetTime 50 with 20
                    // seconds left gives 30.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }
                else
                {
                    // gamestart is cleared first so the failed panel is opened once rather than on
                    // every frame.
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(magnetObject.position);
            // With relativePosZ 40, a magnet at local z -41 counts as passed, but only an active
            // magnet triggers SpawnPowerUps.
            if (relativePos.z < -relativePosZ && magnetObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }

}
