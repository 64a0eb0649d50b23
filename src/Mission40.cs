/*
 * Drives a timed boss fight. Awake hides the cranes, shows the mission text, starts the countdown,
 * sets the coin pooler's timer and reuses the target fill image as the boss life bar. Start spawns
 * the boss ahead of the car and passes it to the car. Each frame while gamestart holds, Update
 * eases the bar toward bossLife / 100 and blows up the boss when its life reaches zero with time
 * left; two seconds later, Boost resumes the timer and boosts the car for the elapsed time. At
 * time out the run completes if the boss is down and fails otherwise. A bomb pickup passed by more
 * than relativePosZ is respawned.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mission40 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    private string message;

    [Header("Boss")]
    public GameObject boss;
    public Boss bossScript;


    /// <summary>
    /// Target value for the life bar, bossLife / 100. Update also compares it with zero to decide
    /// whether the boss is beaten.
    /// </summary>
    public float fillAmount;
    Image bossLifeFill;

    [Header("CoinPooling")]
    public CoinPooling coinPooling;

    [Header("BombPickUp")]
    public Transform bombObject;
    Vector3 relativePos;

    [Header("CraneObjects")]
    public GameObject[] cranesObj;

    public float posFromPlayer = 175f;
    public float posYFixed = 5.1f;
    /// <summary>
    /// Given to the car's rocket as lossLife. With a boss life of 100, three hits of 34 take it to
    /// -2.
    /// </summary>
    public int lossLifeAmount = 34;
    public float speedLifeDecrease = 10f;

    [Header("Timer")]
    public float targetTime = 50f;
    public float pickBombTimer = 1f;
    public float relativePosZ = 40f;

    void Awake()
    {
        foreach (var item in cranesObj)
        {
            item.SetActive(false);
        }

        message = ExistingDBScript.Instance.GetMissionInfo(1, missionNo);
        PlayAreaManager.instance.playMenu.missionTxt.text = message;
        PlayAreaManager.instance.pausePanel.missionTxt.text = message;
        PlayAreaManager.instance.failedPanel.missionTxt.text = message;
        
        PlayAreaManager.instance.playMenu.timerCounter = targetTime;
        PlayAreaManager.instance.playMenu.isTimer = true;

        coinPooling.powerTimer = pickBombTimer;

        PlayAreaManager.instance.playMenu.targetFillAmount.fillAmount = 1;

        PlayAreaManager.instance.launchers.gameObject.SetActive(false);

        // Must be assigned here in Awake, before Update first eases it.
        bossLifeFill = PlayAreaManager.instance.playMenu.targetFillAmount;
       
    }

    void Start()
    {
        // Boss Spawing
        Vector3 pos = PlayAreaManager.instance.car.transform.localPosition;
        pos.z += posFromPlayer;
        // The boss is placed posFromPlayer ahead on z at a fixed height: a car at z 20 gives a
        // boss at z 195 and y 5.1.
        pos.y = posYFixed;

        var newBoss = Instantiate(boss, pos, Quaternion.identity);
        bossScript = newBoss.GetComponent<Boss>();
        PlayAreaManager.instance.car.boss = bossScript;

        // Boss Life Display
        PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife + "/100";

        //Car Rocket Lose Life
        PlayAreaManager.instance.car.playerRocket.lossLife = lossLifeAmount;
        


    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            if (bossScript.isRunning)
            {
                PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife + "/100";
            }
            

            fillAmount = bossScript.bossLife / 100f;
            // Lerp moves the bar by deltaTime * speedLifeDecrease of the gap each frame, with that
            // fraction clamped to 1. At 60 fps and 10, that is about 0.17, so a bar at 1 aiming
            // for 0.66 drops to about 0.94.
            bossLifeFill.fillAmount = Mathf.Lerp(bossLifeFill.fillAmount, fillAmount, Time.deltaTime * speedLifeDecrease);

            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                // isRunning is cleared inside this block, so the blast and the achievements happen
                // only once.
                if (fillAmount <= 0 && !PlayAreaManager.instance.car.booster.activeSelf && bossScript.isRunning)
                {
                    bossScript.gameObject.layer = 10; 
                    bossScript.isRunning = false;

                    bossScript.StopAllCoroutines();
                    bossScript.Blast();

                    PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + 0 + "/100";
                    // Pauses the countdown and turns off the car's automatic forward drive for the
                    // two-second wait before Boost.
                    PlayAreaManager.instance.playMenu.isRunningTimer = false;
                    PlayAreaManager.instance.launchers.gameObject.SetActive(false);

                    PlayAreaManager.instance.car.GetComponent<MoreMountains.HighroadEngine.SolidController>().AutoForward = false;

                    Invoke("Boost", 2f);
                    // Leaderboard may be absent, so achievements are only reported when an
                    // instance exists.
                    if (Leaderboard.Instance != null)
                    {
                        Leaderboard.Instance.unlockAchievement(Leaderboard.Instance.TEST_Achivment_7);
                        Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_8, 8, 1f);
                    }

                }
            }

            else
            {
                // The outcome depends only on the boss life reaching zero, whether or not the
                // blast branch ran.
                if (fillAmount <= 0)
                {
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.completePanel.CompletedMission();
                }

                else
                {
                    // The boss is halted, by clearing isRunning and stopping its coroutines,
                    // before the failed panel opens.
                    bossScript.isRunning = false;
                    bossScript.StopAllCoroutines();
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }


            // An active bomb more than relativePosZ behind the car in its local space has been
            // missed, so the coin pooler spawns another.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(bombObject.position);
            if (relativePos.z < -relativePosZ && bombObject.gameObject.activeSelf)
            {
                coinPooling.SpawnPowerUps();
            }

        }
    }

    /// <summary>
    /// Invoked two seconds after the blast. It restores the timer and AutoForward turned off in
    /// Update, then boosts for the elapsed time; for example, 50 - 35 left = 15.
    /// </summary>
    void Boost()
    {
        PlayAreaManager.instance.playMenu.isRunningTimer = true;
        PlayAreaManager.instance.playMenu.timerSpeed = 5;
        PlayAreaManager.instance.car.GetComponent<MoreMountains.HighroadEngine.SolidController>().AutoForward = true;
        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
        PlayAreaManager.instance.car.BoostCar();
    }
}
