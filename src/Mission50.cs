/*
 * Runs a timed boss fight. Awake hides the cranes, shows the mission text, starts the timer and
 * takes over the target fill bar as the boss's life bar. Start spawns the boss ahead of the car
 * and links it to the car and its rockets. Update eases the bar toward bossLife/100, destroys the
 * boss once its life is gone, then schedules Boost. When the timer runs out, a dead boss completes
 * the mission and a living one fails it.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.HighroadEngine;
using RVP;
public class Mission50 : MonoBehaviour
{
    [Header("Mission")]
    public int missionNo;
    string message;

    [Header("Boss")]
    public GameObject boss;
    public Boss bossScript;
    public float fillAmount;
    /// <summary>
    /// This is the same Image as playMenu.targetFillAmount, captured in Awake after the bar is set
    /// to full.
    /// </summary>
    Image bossLifeFill;


    [Header("CoinPooling")]
    public CoinPooling coinPooling;
    [Header("BombPickUp")]
    public Transform bombObject;
    Vector3 relativePos;

    [Header("CraneObjects")]
    public GameObject[] cranesObj;
    public float posFromPlayer = 175f;
    public float posYFixed = 5.1F;

    /// <summary>
    /// Passed to the car's player rocket in Start as its lossLife.
    /// </summary>
    public int lossLifeAmount = 34;
    public float speedLifeDecrease = 10f;
    [Header("Timer")]
    public float targetTime = 50f;
    public float pickBombTimer = 1f;
    public float relativePosZ = 40f;
    private void Awake()
    {
        foreach (GameObject crane in cranesObj)
        {
            crane.SetActive(false);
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
        bossLifeFill = PlayAreaManager.instance.playMenu.targetFillAmount;
    }

    private void Start()
    {
        // Spawns the boss posFromPlayer further along z at a fixed height: a car at local (0, 0,
        // 10) puts the boss at (0, 5.1, 185).
        Vector3 pos = PlayAreaManager.instance.car.transform.localPosition;
        pos.z += posFromPlayer;
        pos.y = posYFixed;
        GameObject bossObject = Instantiate(boss, pos, Quaternion.identity);
        // bossScript is only set here, and Unity runs Start before the first Update that reads it.
        bossScript = bossObject.GetComponent<Boss>();
        PlayAreaManager.instance.car.boss = bossScript;
        PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife.ToString() + "/100";
        PlayAreaManager.instance.car.playerRocket.lossLife = lossLifeAmount;
    }

    void Update()
    {
        if (PlayAreaManager.gamestart)
        {
            if (bossScript.isRunning)
            {
                PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :" + bossScript.bossLife.ToString() + "/100";
            }
            // The win checks use this target value, not the eased bar, so the outcome follows
            // bossLife directly.
            fillAmount = (bossScript.bossLife / 100f);
            // Lerp moves the bar deltaTime × 10 of the remaining way each frame, about 1/6 at 60
            // fps. Mathf.Lerp clamps that fraction to 1 on long frames.
            bossLifeFill.fillAmount = Mathf.Lerp(bossLifeFill.fillAmount, fillAmount, Time.deltaTime * speedLifeDecrease);
            
            if (PlayAreaManager.instance.playMenu.timerCounter > 0)
            {
                if (fillAmount <= 0)
                {
                    if (!PlayAreaManager.instance.car.booster.activeSelf)
                    {
                        // Clearing isRunning on the next lines makes this block run once and
                        // freezes the boss text.
                        if (bossScript.isRunning)
                        {
                            bossScript.gameObject.layer = 10;
                            bossScript.isRunning = false;
                            bossScript.StopAllCoroutines();
                            bossScript.Blast();
                            bossScript.gameObject.layer = 10;
                            PlayAreaManager.instance.playMenu.targetTxt.text = "Boss :0/100";
                            PlayAreaManager.instance.playMenu.isRunningTimer = false;
                            PlayAreaManager.instance.launchers.gameObject.SetActive(false);
                            PlayAreaManager.instance.car.GetComponent<SolidController>().AutoForward = false;
                            // The timer and forward drive stay off for 2 seconds, then Boost
                            // restores them.
                            Invoke("Boost", 2f);
                            if (Leaderboard.Instance != null)
                            {
                                Leaderboard.Instance.incrementAchievement(Leaderboard.Instance.TEST_Achivment_8, 8, 1);
                            }
                        }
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
                    bossScript.isRunning = false;
                    bossScript.StopAllCoroutines();
                    PlayAreaManager.gamestart = false;
                    PlayAreaManager.instance.failedPanel.FailedMission();
                }
            }
            // This is the bomb pickup in the car's frame. Once it is more than 40 units behind and
            // still active, coinPooling spawns power-ups.
            relativePos = PlayAreaManager.instance.car.transform.InverseTransformPoint(bombObject.position);
            if (relativePos.z < -relativePosZ)
            {
                if (bombObject.gameObject.activeSelf)
                {
                    coinPooling.SpawnPowerUps();
                }
            }
        }
    }
    void Boost()
    {
        PlayAreaManager.instance.playMenu.isRunningTimer = true;
        PlayAreaManager.instance.playMenu.timerSpeed = 5;
        PlayAreaManager.instance.car.GetComponent<SolidController>().AutoForward = true;
        // The boost length is the elapsed time: 50 minus 35 remaining gives 15.
        PlayAreaManager.instance.car.boostTimer = targetTime - PlayAreaManager.instance.playMenu.timerCounter;
        PlayAreaManager.instance.car.BoostCar();
    }
}
