/*
 * Runs a timed coin-collection mission with a recycled shield pickup and no rockets. Awake writes
 * the mission text, starts the countdown, shows the coin counter, disables the launchers and sets
 * the car's magnet values before starting the pool's power-up coroutine. Update works while
 * gamestart holds. It keeps the counter current, boosts the car once coins reach the target with
 * time left, resolves the mission at time-out, and respawns the shield once it falls behind the
 * car.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission32 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;
    public Transform shieldObject;
    private Vector3 relativePos;

    [Header("CollectCoins")]
    public float targetCoins = 500;

    [Header("Timer")]
    public float targetTime = 50;
    /// <summary>
    /// How far behind the car, in its local z, the active shield may fall before it is spawned
    /// again.
    /// </summary>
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

        //Timer
        PlayAreaManager.instance.playMenu.isTimer = true;

        //Call Coins counter
        PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() + "/" + targetCoins.ToString();
        // Starting fill, so 0 of 500 coins gives 0.0. targetCoins must be nonzero.
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;

        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        //ObstaclePooling
        obstaclePooling.powerItem = 1;
        PlayAreaManager.instance.car.magnetTimer = 10;
        PlayAreaManager.instance.car.powerUpNo = 4;
        // Car magnet values are set before PowerUpItem starts on the pool, as it runs up to its
        // first yield immediately.
        obstaclePooling.StartCoroutine("PowerUpItem");
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            //Call Coins counter
            PlayAreaManager.instance.playMenu.targetTxt.text = PlayAreaManager.instance.car.totalCoins.ToString() +
                    "/" + targetCoins.ToString();
            PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = PlayAreaManager.instance.car.totalCoins / targetCoins;
            //time
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // The booster check lets the boost start once rather than every frame while it is
                // active.
                if (PlayAreaManager.instance.car.totalCoins >= targetCoins && !PlayAreaManager.instance.car.booster.activeSelf)
                {
                    StopAllCoroutines();
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.playMenu.timerSpeed = 5f;
                    // Boost time equals the time used so far: 50 - 20 = 30 with 20 left on the
                    // counter.
                    PlayAreaManager.instance.car.boostTimer = (targetTime - PlayAreaManager.instance.playMenu.timerCounter);
                    PlayAreaManager.instance.car.BoostCar();
                }
            }
            else
            {
                // When the timer is at 0 or below, reaching targetCoins completes the mission and
                // anything less fails it.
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

            //Power up item
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(shieldObject.position);
            // A z under -40 in the car's local space means the active pickup is more than 40 units
            // behind the car.
            if (relativePos.z < -relativePosZ && shieldObject.gameObject.activeSelf)
            {
                obstaclePooling.SpawnPowerUps();
            }
        }
    }
}
