/*
 * Tests the start screen's login flow on fresh player folders. It covers the agreement tick, guest
 * and Google sign-in, offline behaviour, stored login flags that skip the screen, and the Loading
 * scene. Each test builds a Host and checks its screen text, current scene and PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartScreenTests : GameTest
{
    const string Agreement = "Please Accept the Agreement and Privacy Policy !";

    [Fact]
    public void GuestWithTheTickGoesThroughLoadingToTheMainScreen()
    {
        var host = Play.NewPlayer();
        // One tick press accepts the agreement. Guest login then reaches the main screen and sets
        // First_Scene to 123456.
        host.Run("press StartPanel.TickClick");
        Assert.Contains("scene: Main_Screen", host.Run("press StartPanel.GuestClick"));
        Assert.Equal(1, PlayerPrefs.GetInt("isGuestLogin"));
        Assert.Equal(123456, PlayerPrefs.GetInt("First_Scene"));
    }

    [Fact]
    public void WithoutTheTickNeitherLoginLeaves()
    {
        var host = Play.NewPlayer();
        // A second tick press clears the tick, so both login buttons show the agreement message,
        // the scene stays Start and neither login flag is set.
        host.Run("press StartPanel.TickClick");
        host.Run("press StartPanel.TickClick");
        Assert.Contains("messageText: " + Agreement, host.Run("press StartPanel.GuestClick"));
        host.Run("press UtilityMessagePanel.CloseClick");
        string screen = host.Run("press StartPanel.Googlelogin");
        Assert.Contains("messageText: " + Agreement, screen);
        Assert.Contains("scene: Start", screen);
        Assert.Equal(0, PlayerPrefs.GetInt("isGuestLogin") + PlayerPrefs.GetInt("isGoogleLogin"));
    }

    [Fact]
    public void AnOfflineStartAlertsForTheSignInAndTheRewardVideos()
    {
        // Offline, Google sign-in shows the no-connection message, but guest entry still works.
        // The gold video is refused, leaving gold at 10, and header sign-in leaves the profile
        // hidden with the name Player.
        var host = new Host(Play.NewFolder(), offline: true);
        host.Run("press StartPanel.TickClick");
        string screen = host.Run("press StartPanel.Googlelogin");
        Assert.Contains("messageText: No Internet Connection !", screen);
        Assert.Contains("scene: Start", screen);

        host.Run("press UtilityMessagePanel.CloseClick");
        host.Run("press StartPanel.GuestClick");
        host.Run("press Marketing.ClosePoster");
        host.Run("tap Reward");
        Assert.Contains("No Internet Connection !", host.Run("press RewardPanel.GoldVideoClick"));
        Assert.Equal(10, Db.totalGold);

        host.Run("press HeaderPanel.Googlelogin");
        Assert.False(Main.headerPanel.userInfoObj.activeSelf);
        Assert.Equal("Player", Db.GetUserInfo(1));
    }

    [Fact]
    public void GoogleSignInShowsTheProfile()
    {
        var host = Play.NewPlayer();
        host.Run("press StartPanel.TickClick");
        string screen = host.Run("press StartPanel.Googlelogin");
        Assert.Contains("scene: Main_Screen", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("isGoogleLogin"));
        Assert.Contains("userNameTxt: " + Social.localUser.userName, screen);
        Assert.Contains("userInfoObj", screen);
        Assert.DoesNotContain("googleSignObj", screen);
    }

    [Theory]
    [InlineData("isGuestLogin")]
    [InlineData("isGoogleLogin")]
    [InlineData("isTwitterLogin")]
    public void AStoredLoginSkipsTheStartScreen(string flag)
    {
        string folder = Play.NewFolder();
        // The data path points at the new folder before the flag is written, so the pref is saved
        // where the host will read it. Any of the three flags skips Start and leaves First_Scene
        // at 0.
        Application.persistentDataPath = folder;
        PlayerPrefs.SetInt(flag, 1);
        var host = new Host(folder);
        Assert.Equal("Main_Screen", host.Scene);
        Assert.Equal(0, PlayerPrefs.GetInt("First_Scene"));
    }

    [Fact]
    public void LoadingLoadsTheSceneThatSceneNoNames()
    {
        var host = Play.MainScreen();
        foreach (var scene in new[] { "Garage", "Main_Screen" })
        {
            // Loading reads Scene_No: the first frame shows Loading itself, and the next frame
            // shows the named scene.
            PlayerPrefs.SetString("Scene_No", scene);
            SceneManager.LoadScene("Loading");
            host.Frame();
            Assert.Equal("Loading", host.Scene);
            host.Frame();
            Assert.Equal(scene, host.Scene);
        }
    }
}
