/*
 * Runs a timed boss fight. Awake sets the mission text, the countdown and the bomb pickup timer,
 * fills the target bar and disables the launchers. Start then spawns the boss 175 units along z
 * from the car and links the boss to the car. Update eases the bar toward the boss's life and
 * blasts the boss when its life reaches zero with time left; two seconds later, it boosts the car
 * through the remaining time. At timeout the mission completes if the boss has no life left and
 * fails otherwise, and an active bomb left far behind the car is respawned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Mission20 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("Boss")]
    public GameObject boss;
    public Boss bossScript;
    public float fillAmount;
    /// <summary>
    /// Cached in Awake from the play menu's target bar, which starts full at 1 and then shows the
    /// boss's life.
    /// </summary>
    Image bossLifeFill;

    [Header("CoinPooling")]
    public CoinPooling coinPooling;

    [Header("BombPickUp")]
    public Transform bombObject;
    private Vector3 relativePos;
    public float posFromPlayer = 175f;
    public float posYFixed = 5.1f;
    public int lossLifeAmount = 34;
    /// <summary>
    /// Lerp rate per second: at 60 frames per second, each frame closes about 10/60, or a sixth, of
    /// the gap to the real life value.
    /// </summary>
    public float speedLifeDecrease=10;

    [Header("Timer")]
    public float targetTime = 50f;
    public float pickBombTimer = 1f;
    public float relativePosZ = 40;


    void Awake()
    {
        //message about levels
        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);

        //set mission information
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;

        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        PlayAreaManager.instance.playMenu.isTimer = true;

        coinPooling.powerTimer = pickBombTimer;

        //set target fill
        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 1;


        //disabled launchers
        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        bossLifeFill = PlayAreaManager.instance.playMenu.targetFillAmount;
    }

    void Start() {
       
        // For example, a car at local position (0, 0, 10) places the boss at (0, 5.1, 185) with
        // the default offsets.
        Vector3 bossStartPos = PlayAreaManager.instance.car.transform.localPosition;

        bossStartPos.z += posFromPlayer;
        bossStartPos.y = posYFixed;

        GameObject bossObject = Instantiate(boss, bossStartPos, Quaternion.identity);
        bossScript = bossObject.GetComponent<Boss>();
        PlayAreaManager.instance.car.boss = bossScript;

        //boss life values
        PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife + "/100";
        PlayAreaManager.instance.car.playerRocket.lossLife = lossLifeAmount;
        }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            if(bossScript.isRunning)
                PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife + "/100";

            // bossLife is divided by 100 as a float, so 66 gives 0.66; the decisions below use
            // this exact value rather than the eased bar.
            fillAmount = bossScript.bossLife / 100f;
            bossLifeFill.fillAmount = Mathf.Lerp(bossLifeFill.fillAmount, fillAmount, Time.deltaTime * speedLifeDecrease);


            //Final mission game
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {

                if (fillAmount <= 0&& !PlayAreaManager.instance.car.booster.activeSelf && bossScript.isRunning)
                {
                    bossScript.gameObject.layer = 10;
                    // Clearing isRunning stops this branch from running again and freezes the boss
                    // text, which is updated above only while the boss runs, at the value written
                    // below.
                    bossScript.isRunning = false;
                    bossScript.StopAllCoroutines();
                    bossScript.Blast();
                    bossScript.gameObject.layer = 10;

                    PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :0/100";
                    PlayAreaManager.instance.playMenu.isRunningTimer = false;
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                    PlayAreaManager.instance.car.GetComponent<MoreMountains.HighroadEngine.SolidController>().AutoForward = false;
                    // Boost runs two seconds later, after the blast, and restarts the timer and
                    // auto forward that were just switched off.
                    Invoke("Boost",2);

                    if (Leaderboard.Instance != null)
                    {
                        Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_8, 8, 1);
                    }
                }

            }
            else
            {
                if (fillAmount <= 0)
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }
                else
                {
                    // On timeout with life left, the boss is halted before the failed panel is
                    // shown.
                    bossScript.isRunning = false;
                    bossScript.StopAllCoroutines();
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }


            }
            //PowerUpTimer
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(bombObject.position);
            if (relativePos.z < -relativePosZ && bombObject.gameObject.activeSelf)
            {
                coinPooling.SpawnPowerUps();
            }
        }
    }
    void Boost()
    {
        PlayAreaManager.instance.playMenu.isRunningTimer = true;
        PlayAreaManager.instance.playMenu.timerSpeed = 5f;
        PlayAreaManager.instance.car.GetComponent<MoreMountains.HighroadEngine.SolidController>().AutoForward = true;

        // The boost covers the time already spent, for example 50 - 35 = 15 seconds when 35
        // seconds remain.
        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
        PlayAreaManager.instance.car.BoostCar();
    }
}
