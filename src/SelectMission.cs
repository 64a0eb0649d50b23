/*
 * Builds the mission grid from saved progress and runs the mission-info popup and the start flow.
 * Start reads the unlocked count once into mission_unlock, which later gates SelectLevel. Missions
 * 1 to 30 use the missionTexHalloween textures and higher ones use missionTexDockyard, and
 * LoadScene picks the scene by the same split at 30. Update eases the panel pivot toward
 * mainPanelPivot, which NextMission and PreviousMission change in steps of 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.ParticleSystemJobs;

public class SelectMission : MonoBehaviour
{
    [Header("Texts")]
    public Text missionNo;
    public Text missionMsg;
    public GameObject[] missionButtons;
    public Animation missionAnim;
    public RawImage[] missionImg;
    public Texture[] missionTexHalloween;
    public Texture[] missionTexDockyard;
    public Button startBt;
    public RectTransform mainPanel;
    private int mission_unlock;

    public float mainPanelPivot =0.5f;
    void Start()
    {
        MissionUnlock();
    }

    void Update()
    {
        // Only x is eased, by a fraction deltaTime * 2 of the remaining distance each frame. At 60
        // fps that is about 3.3%, so the pivot slows as it nears the target rather than stopping
        // exactly on it.
        mainPanel.pivot = Vector2.Lerp(mainPanel.pivot,new Vector2(mainPanelPivot, mainPanel.pivot.y),Time.deltaTime*2);
    }
    void MissionUnlock()
    {
        // GetCompletedMissions returns a string; int.Parse throws if it is not numeric.
        mission_unlock = int.Parse(ExistingDBScript.Instance.GetCompletedMissions(2,1));
        if(mission_unlock > 0)
        {
            Text popUpText;
            int unlockedCount = mission_unlock;
            // The first loop stops at 30 and the second covers the rest. Example: with 34
            // unlocked, missions 1 to 30 are set here and 31 to 34 below.
            if(unlockedCount >= 30)
            {
                unlockedCount = 30;
            }
            for (int i = 1; i <= unlockedCount; i++)
            {
                // Index 1 is the texture for an unlocked mission. A mission with s stars, where s
                // > 0, uses index s + 1; for example, 2 stars gives index 3.
                missionImg[i - 1].texture = missionTexHalloween[1];
                missionImg[i - 1].GetComponentInChildren<Text>().enabled = true;
                missionImg[i - 1].GetComponentInChildren<Text>().text = i.ToString();

                int stars = int.Parse(ExistingDBScript.Instance.GetMissionInfo(2, i));
                if (stars > 0)
                {
                    missionImg[i - 1].texture = missionTexHalloween[stars + 1];
                    popUpText = missionImg[i - 1].GetComponentInChildren<Text>();
                    // For a starred mission, the number label is raised above the icon and resized
                    // to 35x35.
                    popUpText.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1.1f);
                    popUpText.GetComponent<RectTransform>().sizeDelta = new Vector2(35, 35);
                }
            }
        }
        if (mission_unlock > 30)
        {
            for (int i = 31; i <= mission_unlock; i++)
            {
                missionImg[i - 1].texture = missionTexDockyard[1];
                missionImg[i - 1].GetComponentInChildren<Text>().enabled = true;

                int stars = int.Parse(ExistingDBScript.Instance.GetMissionInfo(2, i));
                if (stars > 0)
                {
                    missionImg[i - 1].texture = missionTexDockyard[stars + 1];
                    // Missions above 30 hide their number label once starred, instead of moving
                    // it.
                    missionImg[i - 1].GetComponentInChildren<Text>().enabled = false;
                }
            }
        }
    }

    public void ClickSound()
    {
        BGSound.Instance.BT_Sound_Effect();
    }

    public void SelectLevel(int levelNo)
    {
        ClickSound();
        // Levels above mission_unlock are ignored apart from the click sound.
        if (mission_unlock >= levelNo)
        {
            for (int i = 0; i < missionButtons.Length; i++)
            {
                missionButtons[i].SetActive(false);
            }
            PlayerPrefs.SetInt("Mission",levelNo);
            missionNo.text = "Mission "+levelNo.ToString();
            missionMsg.text = string.Empty;
            // The popup is played open only while its pivot x is below 0.5, so choosing another
            // level while it is shown does not replay Open.
            if(missionAnim.GetComponent<RectTransform>().pivot.x < 0.5f)
            {
                missionAnim.Play("Open");
            }
            StartCoroutine("MessagePrint",ExistingDBScript.Instance.GetMissionInfo(1,levelNo));
        }
    }
    /// <summary>
    /// Keeps the start button disabled while the text is printed. After 0.7 s it reveals one more
    /// character every 0.05 s, with i counting the characters still hidden. For "Go" the text shows
    /// "", then "G", then "Go". The button is enabled when i reaches 0.
    /// </summary>
    IEnumerator MessagePrint(string msg)
    {
        startBt.enabled = false;
        yield return new WaitForSeconds(0.7f);
        int i = msg.Length;
        while (i >= 0)
        {
            missionMsg.text = msg.Substring(0, msg.Length - i);
            i--;
            yield return new WaitForSeconds(0.05f);
            if(i == 0)
            {
                StopCoroutine("MessagePrint");
                startBt.enabled = true;
            }
        }
    }
    public void CloseMissionInfo()
    {
        ClickSound();
        missionAnim.Play("Close");
        for (int i = 0; i < missionButtons.Length; i++)
        {
            missionButtons[i].SetActive(true);
        }
    }
    public void StartMission()
    {
        ClickSound();
        // Starting costs 4 fuel tanks, checked and deducted here; 10 tanks become 6. The new total
        // is saved right away, and LoadScene runs 1 s later through Invoke.
        if(ExistingDBScript.Instance.totalFuelTanks >= 4)
        {
            startBt.enabled = false;
            ExistingDBScript.Instance.totalFuelTanks -= 4;
            MainBaseManager.instance.headerPanel.fuelTxt.text = ExistingDBScript.Instance.totalFuelTanks.ToString();
            ExistingDBScript.Instance.UpdateUserData();
            Invoke("LoadScene",1);
            MainBaseManager.instance.headerPanel.fuelAnim.Play();

            ExistingDBScript.Instance.Challenge_Count(5,4);
            GoogleMobileAdsDemoScript.Instance.LogEvent("Mission_" + PlayerPrefs.GetInt("Mission"), "Clicked", "Selected",1);
        }
        else
        {
            MainBaseManager.instance.messagePanel.OpenAlert("You dont have enough Fuel Tanks to Play !");
        }
    }
    void LoadScene()
    {
        // Missions above 30 choose Port, others Halloween. The choice is stored in Scene_No before
        // the Loading scene loads.
        if(PlayerPrefs.GetInt("Mission")>30)
        {
            PlayerPrefs.SetString("Scene_No","Port");
        }
        else
        {
            PlayerPrefs.SetString("Scene_No","Halloween");
        }   
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// A pivot change of 1 shifts the panel by its full width, so each step moves one page.
    /// </summary>
    public void NextMission()
    {
        ClickSound();
        mainPanelPivot ++ ;
    }
    public void PreviousMission()
    {
        ClickSound();
        mainPanelPivot--;
    }
}
