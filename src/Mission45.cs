/*
 * Runs a timed diamond-collection mission on top of the shared PlayAreaManager. Awake copies the
 * mission text to the play, pause and failed panels, then starts the timer, power-up spawning and
 * rocket launches. Update then redraws progress each frame while PlayAreaManager.gamestart is
 * true. Meeting the target before time runs out boosts the car, and at zero time the diamond count
 * picks completion or failure.
 */
using UnityEngine;
using RVP;
public class Mission45 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo = 45;
    string message;
    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    [Header("Launcher")]
    public Launchers launchers;
    public Transform shieldObject;
    Vector3 relativePos;

    [Header("CollectJems")]
    public float targetJems = 10;
    [Header("Timer")]
    public float targetTime = 120f;
    public float relativePosZ = 132f;
    /// <summary>
    /// Needs PlayAreaManager.instance and ExistingDBScript.Instance to exist before this Awake
    /// runs.
    /// </summary>
    private void Awake()
    {

        
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        obstaclePooling.powerItem = 8;
        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 1f;
        obstaclePooling.StartCoroutine("PowerUpItem");
        launchers.timeDelayforGenerate = 15f;
        launchers.StartCoroutine("GenerateRockets");
        PlayAreaManager.instance.playMenu.isTimer = true;

        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalDiamonds.ToString() + "/" + targetJems.ToString();
        // targetJems is a float, so the ratio uses float division: 4 diamonds against 10 fills 0.4
        // of the bar.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalDiamonds / targetJems);
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalDiamonds.ToString() + "/" + targetJems.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = (PlayAreaManager.instance.car.totalDiamonds / targetJems);
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                if (PlayAreaManager.instance.car.totalDiamonds >= targetJems)
                {
                    // While the booster object is active this block is skipped, so the boost is
                    // not restarted on every frame.
                    if (!PlayAreaManager.instance.car.booster.activeSelf)
                    {
                        StopAllCoroutines();
                        PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                        PlayAreaManager.instance.playMenu.timerSpeed = 5;
                        // Boost length equals the elapsed time: with targetTime 120 and 80 seconds
                        // left, boostTimer becomes 40.
                        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
                        PlayAreaManager.instance.car.BoostCar();

                    }
                }
            }
            else
            {
                // The timer has reached zero. Clearing gamestart stops later Update passes, so
                // only one panel call happens.
                if (PlayAreaManager.instance.car.totalDiamonds >= targetJems)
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
            // This is the shield's position in the car's local frame. A z below -relativePosZ
            // (-132 by default) means it lies that far behind the car.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            if (relativePos.z < -relativePosZ)
            {
                // Only a shield that is still active when left behind makes obstaclePooling spawn
                // power-ups.
                if (shieldObject.gameObject.activeSelf)
                {
                    obstaclePooling.SpawnPowerUps();
                }
            }
        }
    }
}
