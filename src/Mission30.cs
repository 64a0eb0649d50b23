/*
 * Runs a timed boss fight. Awake writes the mission text, starts the countdown, sets the bomb
 * pickup timer on the coin pool, fills the target bar and caches it as the boss life bar. Start,
 * which Unity calls after every Awake, spawns the boss ahead of the car and links it to the car.
 * Update tracks bossLife out of 100 and eases the bar toward it. When life reaches zero with time
 * left, it blows the boss up, pauses the timer and schedules Boost two seconds later. At time-out
 * it shows the completed or failed panel, and it respawns the bomb pickup when it falls behind the
 * car.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission30 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("Boss")]
    public GameObject boss;
    public Boss bossScript;
    /// <summary>
    /// Target value for the life bar, bossLife / 100. The displayed bar eases toward it rather than
    /// jumping.
    /// </summary>
    public float fillAmount;
    private Image bossLifeFill;

    [Header("CoinPooling")]
    public CoinPooling coinPooling;

    [Header("BombPickUp")]
    public Transform bombObject;
    private Vector3 relativePos;
    /// <summary>
    /// The boss spawns this far ahead of the car along z, with its height pinned to posYFixed.
    /// </summary>
    public float posFromPlayer = 175f;
    public float posYFixed = 5.1f;

    public int lossLifeAmount = 34;
    /// <summary>
    /// Scales Time.deltaTime into the lerp factor for the life bar, so a larger value makes the bar
    /// catch up faster.
    /// </summary>
    public float speedLifeDecrease = 10;

    [Header("Timer")]
    public float targetTime = 50;
    public float pickBombTimer = 1f;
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

        //ObstaclePooling
        coinPooling.powerTimer = pickBombTimer;

        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 1f;
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        // Caches the shared target bar, which Update then animates as the boss life bar.
        bossLifeFill = PlayAreaManager.instance.playMenu.targetFillAmount;
    }

    void Start()
    {
        Vector3 pos = PlayAreaManager.instance.car.transform.localPosition;
        pos.z = pos.z + posFromPlayer;
        pos.y = posYFixed;

        // Spawns the boss unrotated, 175 units ahead of the car's local position on z and at
        // height 5.1.
        GameObject newBoss = Instantiate(boss, pos, Quaternion.identity);

        bossScript = newBoss.GetComponent<Boss>();
        // The car gets the spawned Boss component, and the counter text starts from its current
        // bossLife.
        PlayAreaManager.instance.car.boss = bossScript;

        PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife + "/100";

        PlayAreaManager.instance.car.playerRocket.lossLife = lossLifeAmount;

    }
    // Update is called once per frame
    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            //Call Boss counter
            if (bossScript.isRunning)
            {
                // Text is refreshed only while the boss runs, so after the defeat it stays at the
                // 0/100 written below.
                PlayAreaManager.instance.playMenu.targetTxt.text = ("Boss :" + bossScript.bossLife + "/100");
            }
            fillAmount = bossScript.bossLife / 100f;

            // Lerp with t = deltaTime * 10 closes about a sixth of the gap per frame at 60 fps. A
            // drop from 1.0 to 0.66 therefore shows over several frames.
            bossLifeFill.fillAmount = Mathf.Lerp(bossLifeFill.fillAmount
                , fillAmount, Time.deltaTime * speedLifeDecrease);

            //time
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // isRunning is cleared inside this block, so the defeat sequence runs once. It
                // also waits while the booster is active.
                if (fillAmount <= 0 && !PlayAreaManager.instance.car.booster.activeSelf && bossScript.isRunning)
                {
                    bossScript.gameObject.layer = 10;
                    bossScript.isRunning = false;
                    bossScript.StopAllCoroutines();
                    bossScript.Blast();
                    PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :0/100";
                    //Timer
                    PlayAreaManager.instance.playMenu.isRunningTimer = false;
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.car.GetComponent<MoreMountains.HighroadEngine.SolidController>().AutoForward = false;
                    // The timer stays paused and auto-forward stays off for 2 seconds, until Boost
                    // turns both back on.
                    Invoke("Boost", 2f);

                    // Achievements are reported only when a Leaderboard instance exists.
                    if (Leaderboard.Instance != null)
                    {
                        Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_8, 8, 1);
                        Leaderboard.Instance.unlockAchievement(Leaderboard.Instance.TEST_Achivment_10);
                    }
                }
            }
            else
            {
                // At time-out, a life ratio of 0 or below completes the mission. Otherwise the
                // boss is stopped and its coroutines ended before the failed panel opens.
                if (fillAmount <= 0)
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }
                else
                {
                    bossScript.isRunning = false;
                    bossScript.StopAllCoroutines();
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }

            //Power up item
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(bombObject.position);
            // The bomb pickup is respawned through the coin pool while it is still active and more
            // than 40 units behind the car in the car's local z.
            if (relativePos.z < -relativePosZ && bombObject.gameObject.activeSelf)
            {
                coinPooling.SpawnPowerUps();
            }
        }
    }

    /// <summary>
    /// Called by Invoke 2 seconds after the boss is destroyed. It resumes the timer at speed 5,
    /// turns auto-forward back on and boosts for the time already used, e.g. 50 - 32 = 18 with 32
    /// left on the counter.
    /// </summary>
    void Boost()
    {
        PlayAreaManager.instance.playMenu.isRunningTimer = true;
        PlayAreaManager.instance.playMenu.timerSpeed = 5f;
        PlayAreaManager.instance.car.GetComponent<MoreMountains.HighroadEngine.SolidController>().AutoForward = true;
        PlayAreaManager.instance.car.boostTimer = (targetTime - PlayAreaManager.instance.playMenu.timerCounter);
        PlayAreaManager.instance.car.BoostCar();
    }
}
