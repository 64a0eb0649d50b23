/*
 * Runs a timed diamond-collection mission with no rockets. Awake writes the mission text, starts
 * the countdown and disables the launchers. It then sets the obstacle pool's item and timer,
 * copies the target to the car's powerUpNo and shows the diamond counter. Update works while
 * gamestart holds. It refreshes the counter, boosts the car once totalDiamonds reaches targetJems
 * with time left, opens the completed or failed panel at time-out, and respawns the shield pickup
 * when it falls more than relativePosZ behind the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission33 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    public Transform shieldObject;
    private Vector3 relativePos;

    [Header("CollectJems")]
    public float targetJems = 2;

    [Header("Timer")]
    public float targetTime = 50;
    public float relativePosZ = 40f;
    void Awake()
    {
        //Mission Compleat Message
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);   //1 == Mode
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;


        // Mission Obstacle Message
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;

        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        //ObstaclePooling
        obstaclePooling.powerItem = 6;
        // The car's powerUpNo gets the same target value the counter uses.
        PlayAreaManager.instance.car.powerUpNo = targetJems;
        obstaclePooling.powerTimer = 3;
        // Pool fields are set before PowerUpItem starts, because the coroutine runs up to its
        // first yield at once.
        obstaclePooling.StartCoroutine("PowerUpItem");

        //Timer
        PlayAreaManager.instance.playMenu.isTimer = true;

        //Call Jems counter
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalDiamonds.ToString() 
                    + "/" + targetJems.ToString();
        // The counter uses totalDiamonds, so 1 of 2 gives a fill of 0.5. targetJems must be
        // nonzero.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalDiamonds / (float)targetJems;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            //Call Jems counter
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalDiamonds.ToString() + "/" +
                    targetJems.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalDiamonds / targetJems;

            //time
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // With time left and the target met, the boost starts once, because the booster
                // check blocks repeats while it is active.
                if (PlayAreaManager.instance.car.totalDiamonds >= targetJems && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                    // Boost length is targetTime minus the counter, e.g. 50 - 15 = 35.
                    PlayAreaManager.instance.car.boostTimer = (targetTime - PlayAreaManager.instance.playMenu.timerCounter);
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // At time-out, the diamond count alone decides between the completed and failed
                // panels.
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

            //Power up item
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            // Respawns through the pool when the active shield is more than relativePosZ behind
            // the car in the car's local z.
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
