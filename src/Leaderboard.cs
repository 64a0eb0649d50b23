using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sign-in and achievements singleton, kept across scenes. The player is signed in silently at
/// start; GoogleLogin is the start screen's explicit sign-in.
/// </summary>
public class Leaderboard : MonoBehaviour
{
    private static Leaderboard instance = null;

    public static Leaderboard Instance
    {
        get { return instance; }
    }

    public string TEST_Achivment_1 = "achievement_collector";
    public string TEST_Achivment_2 = "achievement_hoarder";
    public string TEST_Achivment_3 = "achievement_banker";
    public string TEST_Achivment_4 = "achievement_millionaire";
    public string TEST_Achivment_5 = "achievement_untouchable";
    public string TEST_Achivment_6 = "achievement_flawless";
    public string TEST_Achivment_7 = "achievement_boss_hunter";
    public string TEST_Achivment_8 = "achievement_boss_slayer";
    public string TEST_Achivment_9 = "achievement_mission_master";
    public string TEST_Achivment_10 = "achievement_last_boss";

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        Social.localUser.Authenticate(success => { });
    }

    /// <summary>
    /// On success the choice is stored and the main screen loads through Loading.
    /// </summary>
    public void GoogleLogin()
    {
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {
                PlayerPrefs.SetInt("isGoogleLogin", 1);
                PlayerPrefs.SetString("Scene_No", "Main_Screen");
                SceneManager.LoadScene("Loading");
            }
        });
    }

    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void showLeaderBoardsUI()
    {
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Adds amount to the achievement's stored total and reports the total.
    /// </summary>
    public void incrementAchievement(string achievementId, int index, float amount)
    {
        float total = PlayerPrefs.GetFloat("Achievement_" + achievementId) + amount;
        PlayerPrefs.SetFloat("Achievement_" + achievementId, total);
        Social.ReportProgress(achievementId, total, success => { });
    }

    public void unlockAchievement(string achievementId)
    {
        Social.ReportProgress(achievementId, 100.0, success => { });
    }
}
