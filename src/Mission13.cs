/*
 * Runs a timed mission to collect shields. Awake copies the mission text from the database onto
 * the play, pause and failed panels, starts the countdown at targetTime, and starts the power-up
 * and rocket coroutines on other components. While PlayAreaManager.gamestart is set, each Update
 * redraws progress and boosts the car early once enough shields are held. When the countdown runs
 * out, Update shows either the complete panel or the failed panel. It also asks the pool for a new
 * shield once the car has driven past the current one. All shared state lives on
 * PlayAreaManager.instance, so that singleton must exist before Awake runs.
 */
using UnityEngine;

//Mission 26 Collect Shield
public class Mission13 : MonoBehaviour
{ 
    [Header("Mission")]
    public int missionNo;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;
    [Header("CollectJems")]
    public float targetJems = 2;
    [Header("Timer")]
    public float targetTime = 50;
    public float relativePosZ = 40;
    public Transform shieldObject;
    Vector3 relativePos;
    void Awake()
    {
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        // powerItem picks the pool's item kind and powerUpNo is set on the car; the coroutines are
        // started by name, so renaming PowerUpItem or GenerateRockets breaks these calls without a
        // compile error.
        obstaclePooling.powerItem = 3;
        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 3;
        obstaclePooling.StartCoroutine("PowerUpItem");
        launchers.timeDelayforGenerate = 15;
        launchers.StartCoroutine("GenerateRockets");
        PlayAreaManager.instance.playMenu.isTimer = true;
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/"+targetJems.ToString();
        // With targetJems 2 and one shield held, the bar is half full (1 / 2 = 0.5).
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalShield.ToString() + "/"+targetJems.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalShield / targetJems;
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // The booster check keeps this from firing again on later frames while the booster
                // object is active.
                if (PlayAreaManager.instance.car.totalShield >= targetJems 
                    && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    this.StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5;
                    // boostTimer gets the time already used: with targetTime 50 and 30 seconds
                    // left it is 20.
                    PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                if (PlayAreaManager.instance.car.totalShield >= targetJems)
                {
                    // Clearing gamestart before showing a panel stops Update from reaching this
                    // outcome again on the next frame.
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }
                else
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }
            // InverseTransformPoint gives the shield's position in the car's local space, so a z
            // of -45 with the default relativePosZ of 40 means the shield is behind the car; only
            // an active shield triggers SpawnPowerUps.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }

}
