/*
 * Sets up and judges a timed coin mission. Awake shows the mission text on the play, pause and
 * failed panels and starts the countdown from targetTime. It also hides the launchers and has
 * obstaclePooling spawn the magnet item, with the car's magnet time set to 10. While
 * PlayAreaManager.gamestart is set, Update keeps the "coins/target" text and fill bar current and
 * boosts the car once targetCoins is reached with time left. When the countdown ends, it opens the
 * complete or failed panel based on the coin total. A magnet left active more than relativePosZ
 * behind the car is respawned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission38 : MonoBehaviour
{

    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    public Transform shieldObject;
    Vector3 relativePos;

    [Header("CollectCoins")]
    public float targetCoins = 500f;

    [Header("Timer")]
    public float targetTime = 50f;
    public float relativePosZ = 40f;

    /// <summary>
    /// Relies on PlayAreaManager.instance and ExistingDBScript.Instance being set before this Awake
    /// runs.
    /// </summary>
    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        // Float division by targetCoins: 125 coins of 500 gives 0.25 and the text "125/500".
        // targetCoins must stay above zero.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;

        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        obstaclePooling.powerItem = 1; //MagnetItem

        PlayAreaManager.instance.car.magnetTimer = 10f;
        PlayAreaManager.instance.car.powerUpNo = 3;
        obstaclePooling.StartCoroutine("PowerUpItem");
        
    }

    /// <summary>
    /// Runs every frame but does nothing until gamestart is set, and stops acting once either end
    /// branch clears it.
    /// </summary>
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;

            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // Reached only while time remains; the booster check keeps a second boost from
                // starting while the booster object is active.
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);

                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // The boost length equals the elapsed time: with 50 seconds total and 20 left,
                    // boostTimer is 30.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }

            else
            {
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins)
                {
                    // gamestart is cleared before the panel call, so this end check runs only
                    // once.
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }

                else
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }



            // In car-local space a negative z lies behind the car, so an active magnet more than
            // relativePosZ back has been missed and is replaced.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }

   
}
