/*
 * Runs a timed heart-collection mission with the launchers deactivated. Awake shows the mission
 * text on three panels, sets a 75-second timer by default, and starts the obstaclePooling power-up
 * coroutine with powerUpNo equal to targetJems. While PlayAreaManager.gamestart is true, Update
 * redraws totalHearts against targetJems and boosts the car once the target is met before time
 * runs out. At zero time it completes or fails the mission based on the heart count.
 */
using UnityEngine;
using RVP;
public class Mission49 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo = 49;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    public Transform shieldObject;
    Vector3 relativePos;
    [Header("CollectJems")]
    public float targetJems = 7;
    [Header("Timer")]
    public float targetTime = 75f;
    public float relativePosZ = 132f;
    /// <summary>
    /// Requires PlayAreaManager.instance and ExistingDBScript.Instance to be set before this Awake
    /// runs.
    /// </summary>
    private void Awake()
    {


       
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
        obstaclePooling.powerItem = 11;
        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 5f;
        obstaclePooling.StartCoroutine("PowerUpItem");
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalHearts.ToString() + "/" + targetJems.ToString();
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalHearts / targetJems);
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalHearts.ToString() + "/" + targetJems.ToString();
            // Float division: 3 hearts of 7 fills about 0.43 of the bar.
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalHearts / targetJems);
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                if (PlayAreaManager.instance.car.totalHearts >= targetJems)
                {
                    // The active-booster check keeps the boost from restarting on every frame.
                    if (!PlayAreaManager.instance.car.booster.activeSelf)
                    {
                        StopAllCoroutines();
                        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                        PlayAreaManager.instance.playMenu.timerSpeed = 5;
                        // The elapsed time becomes the boost length: 75 minus 30 remaining gives
                        // 45.
                        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                        PlayAreaManager.instance.car.BoostCar();

                    }
                }
            }
            else
            {
                // After the timer runs out, clearing gamestart makes this the last Update pass
                // that does any work.
                if (PlayAreaManager.instance.car.totalHearts >= targetJems)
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
            // This is the shield in the car's local frame. A z below -relativePosZ means it is
            // more than 132 units behind by default.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ)
            {
                if (shieldObject.gameObject.activeSelf)
                {
                    obstaclePooling.SpawnPowerUps();
                }
            }
        }
    }
}
