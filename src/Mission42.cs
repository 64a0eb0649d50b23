/*
 * Sets up a timed pumpkin mission. Awake shows the mission text, starts a 60-second countdown,
 * hides the launcher object and has obstaclePooling spawn pumpkins, with the car's powerUpNo set
 * to targetPumpkins. While gamestart holds, Update tracks totalPumpkins against targetPumpkins and
 * boosts the car once the target is reached with time left. At time out it ends the run as
 * complete or failed by the count. It also respawns a pumpkin that is passed by more than
 * relativePosZ while still active.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission42 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    /// <summary>
    /// This pumpkin is watched in Update for the distance check that triggers a respawn.
    /// </summary>
    public Transform pumpkinObject;
    Vector3 relativePos;


    [Header("Destroy Pumpkins")]
    public float targetPumpkins = 5f;

    [Header("Timer")]
    public float targetTime = 60f;
    public float relativePosZ = 40f;

    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        PlayAreaManager.instance.launchersObj.SetActive(false);
        obstaclePooling.powerItem = 4; //Pumpkin

        PlayAreaManager.instance.car.powerUpNo = targetPumpkins;
        obstaclePooling.powerTimer = 2;
        obstaclePooling.StartCoroutine("PowerUpItem");

        PlayAreaManager.instance.playMenu.isTimer = true;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalPumpkins.ToString() + "/" + targetPumpkins.ToString();
        // Example: 2 pumpkins of 5 give "2/5" and a fill of 0.4. targetPumpkins must stay above
        // zero.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalPumpkins / targetPumpkins;
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalPumpkins.ToString() + "/" + targetPumpkins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalPumpkins / targetPumpkins;

            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // The booster check keeps a boost that is already running from being started again
                // each frame.
                if (PlayAreaManager.instance.car.totalPumpkins >= targetPumpkins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);

                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // The boost lasts as long as the elapsed time: with 60 seconds total and 45
                    // left, it lasts 15.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }

            else
            {
                if (PlayAreaManager.instance.car.totalPumpkins >= targetPumpkins)
                {
                    // Clearing gamestart before the panel means the outcome is decided only once.
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }

                else
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }


            // In the car's local space a z below -relativePosZ lies behind it, so a still-active
            // pumpkin there is replaced by a new spawn.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(pumpkinObject.position);
            if (relativePos.z < -relativePosZ && pumpkinObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
