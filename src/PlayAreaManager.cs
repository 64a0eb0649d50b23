/*
 * Sets up a gameplay scene for the stored mission. It spawns the chosen player car, activates the
 * mission object and picks coin or obstacle pooling. It then sets survival count, obstacle range
 * and engine force from the mission number. Other scripts reach it through the static instance and
 * the gamestart flag, both reset in Awake; Start switches music for themed scenes, Update times
 * the run, and OnDestroy reports the whole seconds to ExistingDBScript.
 */
using MoreMountains.HighroadEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class PlayAreaManager : MonoBehaviour
{
    public static bool gamestart;
    public static PlayAreaManager instance;

    public PlayMenuPanel playMenu;
    public PausePanel pausePanel;
    public CompletePanel completePanel;
    public FailedPanel failedPanel;
    public SurvivePanel survivePanel;
    public UtilityMessagePanel messagePanel;
    public RateUS rateUSPanel;
    public DemonstratorManager demonstratorManager;

    [Header("Launcher")]
    public Launchers launchers;
    public GameObject[] Missions;
    public int missionNo;

    public MotionBlur blurEffect;

    [Header("ObstaclePooling")]
    public ObstaclePooling obstaclePooling;

    [Header("CoinPooling")]
    public CoinPooling coinPooling;

    [Header("Player")]
    public GameObject playerCar;
    public PlayerCar car;
    public SolidController solidController;

    [Header("MMTouchControl")]
    public GameObject mmtouchControl;

    [Header("GameObject")]
    public GameObject backLineObj;
    public GameObject launchersObj;

    public float timerCounter;
    public static bool Skidonoff = false;

    private void Awake()
    {
        instance = this;
        gamestart = false;
        missionNo = PlayerPrefs.GetInt("Mission");

        // The prefab path appends the stored PlayerVehicle number to PlayerCar, and the clone is
        // renamed so it carries the same name whichever vehicle was chosen.
        playerCar= Instantiate(Resources.Load("PlayerVehicle/PlayerCar" + PlayerPrefs.GetInt("PlayerVehicle"))) as GameObject;
        playerCar.name = "PlayerCar1";
        demonstratorManager.goPlayer = playerCar;
        car = playerCar.GetComponent<PlayerCar>();
        solidController = playerCar.GetComponent<SolidController>();
        // Sixty missions share thirty mission objects. Above 30 the index wraps, so mission 45
        // uses (45 - 1) % 30 = 14, the same object as mission 15.
        if (missionNo > 30)
        {
            Missions[(missionNo - 1) % 30].SetActive(true);
        }
        else
        {
            Missions[missionNo - 1].SetActive(true);
        }

        ExistingDBScript.Instance.Challenge_Count(12, 1);

        // Every tenth mission from 10 to 60 uses coin pooling instead of obstacles. This reads the
        // preference again rather than missionNo, which holds the same value.
        if (PlayerPrefs.GetInt("Mission").Equals(10) || PlayerPrefs.GetInt("Mission").Equals(20) || PlayerPrefs.GetInt("Mission").Equals(30)|| PlayerPrefs.GetInt("Mission").Equals(40)||PlayerPrefs.GetInt("Mission").Equals(50)||PlayerPrefs.GetInt("Mission").Equals(60))
        {
            obstaclePooling.gameObject.SetActive(false);
            coinPooling.gameObject.SetActive(true);
        }
        else
        {
            obstaclePooling.gameObject.SetActive(true);
            coinPooling.gameObject.SetActive(false);
        }

        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.HideBanner();
        }

        GoogleMobileAdsDemoScript.Instance.LogScreen(SceneManager.GetActiveScene().name);


        
            // Missions 1-15 allow 3 survivals, 16-30 and 51-60 allow 5, and 41-50 allow 4; any
            // other number leaves the panel's own values.
            if(missionNo >= 1 && missionNo <= 15)
        {
            survivePanel.maxSurvival = 3;
            survivePanel.totalSurvival = survivePanel.maxSurvival;
        }
            else if(missionNo > 15 && missionNo <= 30)
        {
            survivePanel.maxSurvival = 5;
            survivePanel.totalSurvival = survivePanel.maxSurvival;
        }
        else if (missionNo > 40 && missionNo <= 50)
        {
            survivePanel.maxSurvival = 4;
            survivePanel.totalSurvival = survivePanel.maxSurvival;
        }
        else if (missionNo > 50 && missionNo <= 60)
        {
            survivePanel.maxSurvival = 5;
            survivePanel.totalSurvival = survivePanel.maxSurvival;
        }

        // Both helpers read missionNo, so they must run after it is loaded above.
        MaximumObstacleLength();
        PlayerMaxSpeed();

    }
    /// <summary>
    /// maxRandom repeats one pattern in each block of thirty: 9 for the first ten missions, 10 for
    /// the next ten and 11 for the last ten. Outside 1-60 it is left unchanged.
    /// </summary>
    private void MaximumObstacleLength()
    {
        if (missionNo >= 1 && missionNo <= 10)
        {
            obstaclePooling.maxRandom = 9;
        }
        else if (missionNo >= 11 && missionNo <= 20)
        {
            obstaclePooling.maxRandom = 10;
        }
        else if (missionNo >= 21 && missionNo <= 30)
        {
            obstaclePooling.maxRandom = 11;
        }
        else if (missionNo >= 31 && missionNo <= 40)
        {
            obstaclePooling.maxRandom = 9;
        }
        else if (missionNo >= 41 && missionNo <= 50)
        {
            obstaclePooling.maxRandom = 10;
        }
        else if (missionNo >= 51 && missionNo <= 60)
        {
            obstaclePooling.maxRandom = 11;
        }
    }

    /// <summary>
    /// Adds a bonus to the spawned car's own engine force: 75, 85 or 95, in the same pattern for
    /// missions 11-30 and 41-60, so mission 20 adds 85. The car is instantiated fresh on each load,
    /// so the bonus does not build up.
    /// </summary>
    private void PlayerMaxSpeed()
    {
            if (missionNo >= 11 && missionNo <= 15)
            {
                
                solidController.EngineForce = 75+solidController.EngineForce;
            }
            else if (missionNo >= 16 && missionNo <= 25)
            {
                solidController.EngineForce = 85 + solidController.EngineForce;
            }
            else if (missionNo >= 26 && missionNo <= 30)
            {
                solidController.EngineForce = 95 + solidController.EngineForce;
            }
            else if (missionNo >= 41 && missionNo <= 45)
            {
                solidController.EngineForce = 75 + solidController.EngineForce;
            }
            else if (missionNo >= 46 && missionNo <= 55)
            {
                solidController.EngineForce = 85 + solidController.EngineForce;
            }
            else if (missionNo >= 56 && missionNo <= 60)
            {
                solidController.EngineForce = 95 + solidController.EngineForce;
            }
    }

    // Start is called before the first frame update
    void Start()
    {

        if (SceneManager.GetActiveScene().name.Equals("Halloween"))
        {
            if (BGSound.Instance != null)
            {
                BGSound.Instance.Play_Halloween_Sound();
                // The music preference scales the track volume. PlayerPrefs.GetFloat returns 0 for
                // a key that was never set, which mutes the track.
                BGSound.Instance.Halloween_Sound.volume = 1 * PlayerPrefs.GetFloat("MusicVolume");
            }
        }
        else if (SceneManager.GetActiveScene().name.Equals("Port"))
        {
            if (BGSound.Instance != null)
            {
                BGSound.Instance.Play_Port_Sound();
                BGSound.Instance.Port_Sound.volume = 1 * PlayerPrefs.GetFloat("MusicVolume");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Holding T sets the time scale to 0 and R restores it to 1. The timer below uses scaled
        // time, so it stops while time is frozen.
        if (Input.GetKey(KeyCode.T))
            Time.timeScale = 0;
        else if (Input.GetKey(KeyCode.R))
            Time.timeScale = 1;

        
        timerCounter = timerCounter + Time.deltaTime;
    }

    private void OnDestroy()
    {
        // The cast truncates, so an 83.7-second run adds 83 to the total survive time, and 83 is
        // also the value passed to Challenge_Count.
        ExistingDBScript.Instance.totalSurviveTime = ExistingDBScript.Instance.totalSurviveTime+(int)timerCounter;
        ExistingDBScript.Instance.UpdateUserData();
        ExistingDBScript.Instance.Challenge_Count(7, (int)timerCounter);
    }

    public void ClickSound()
    {
        if (BGSound.Instance != null)
        {
            BGSound.Instance.BT_Sound_Effect();
        }
    }

    /// <summary>
    /// Creates a looping audio source on a new child of the player car so the sound follows the
    /// car. The position is set after parenting and is in world space. The returned source keeps
    /// playing until the caller stops or destroys it.
    /// </summary>
    public virtual AudioSource PlayLoop(AudioClip Sfx, Vector3 Location)
    {
        GameObject TempGO = new GameObject("TempAudio");
        TempGO.transform.parent = car.transform;
        TempGO.transform.position = Location;
        AudioSource AudioSource = TempGO.AddComponent<AudioSource>();
        AudioSource.clip = Sfx;
        AudioSource.loop = true;
        AudioSource.Play();
        return AudioSource;
    }

}
