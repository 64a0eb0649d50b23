/*
 * The main screen is played through the host. The tests cover daily challenges, the challenge
 * pool, settings and sign-in, reward videos, social links, exit and rate offers, marketing, the
 * mission map and the world objects that open other screens. Most steps call host.Run with a tap,
 * press, key or wait, and check the returned screen text for panel names, opened links or
 * messages. They also read values back from PlayerPrefs and Db. Several tests reuse one data
 * folder across new Host instances to check what survives a restart.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainScreenTests : GameTest
{

    [Fact]
    public void DailyChallengesAreChosenOnceADayCountedAndClaimedOnce()
    {
        string folder = Play.NewFolder();
        var host = Play.MainScreen(folder);
        var daily = Main.dailyMission;
        var chosen = daily.challengeTxt.Select(t => t.text).ToArray();
        Assert.Equal(3, Db.challengeNo.Count);
        // The three chosen ids are stored under Challenges_1 to Challenges_3 and must all differ.
        Assert.Equal(3, Enumerable.Range(1, 3).Select(i => PlayerPrefs.GetInt("Challenges_" + i)).Distinct().Count());
        Assert.Contains("Min", daily.challengeTimerTxt.text);

        Assert.Contains("[DailyMission]", host.Run("tap Challenges"));
        int target = daily.targetMissionValue[0];
        // At one short of the target the row shows target - 1 over target, and a claim must change
        // neither coins nor fuel.
        Db.Challenge_Count(Db.challengeNo[0], target - 1);
        Assert.Equal((target - 1) + "/" + target, daily.completedTxt[0].text);
        int coins = Db.totalCoins, fuel = Db.totalFuelTanks;
        host.Run("press DailyMission.ClaimChallenge 1");
        Assert.Equal((coins, fuel), (Db.totalCoins, Db.totalFuelTanks));
        Db.Challenge_Count(Db.challengeNo[0], 1);

        // Once the target is reached, the claim is pressed twice. The rise in coins plus fuel must
        // equal the price shown only once, so the second press pays nothing. The price text's
        // first character is dropped before parsing.
        host.Run("press DailyMission.ClaimChallenge 1");
        host.Run("press DailyMission.ClaimChallenge 1");
        int reward = int.Parse(daily.priceTxt[0].text.Substring(1));
        Assert.Equal(reward, Db.totalCoins - coins + Db.totalFuelTanks - fuel);
        Assert.Contains("[HeaderPanel]", host.Run("press DailyMission.CloseChallenge"));

        // A restart on the same day must keep the same three challenges and the reached progress.
        new Host(folder);
        daily = Main.dailyMission;
        Assert.Equal(chosen, daily.challengeTxt.Select(t => t.text).ToArray());
        Assert.Equal(target + "/" + target, daily.completedTxt[0].text);

        // Moving ChallengeDay back to yesterday makes the next start choose three new ids, stored
        // as Challenges_4 to Challenges_6. All six must differ, and the progress row starts again
        // at 0.
        PlayerPrefs.SetString("ChallengeDay", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
        new Host(folder);
        daily = Main.dailyMission;
        Assert.Equal(6, Enumerable.Range(1, 6).Select(i => PlayerPrefs.GetInt("Challenges_" + i)).Distinct().Count());
        Assert.Equal("0/" + daily.targetMissionValue[0], daily.completedTxt[0].text);
    }

    [Fact]
    public void ChallengePoolStartsOverWhenFewerThanThreeAreLeft()
    {
        string folder = Play.NewFolder();
        Application.persistentDataPath = folder;
        // With 28 of the 30 ids used, only 2 are left, which is fewer than three. The pool
        // therefore starts over: all 30 ids come back, the random list is empty and the stored
        // history is cleared, so Challenges_28 reads 0.
        for (int i = 1; i <= 28; i++) PlayerPrefs.SetInt("Challenges_" + i, i);
        new Host(folder);
        Assert.Equal(30, Db.challengeID.Count);
        Assert.Empty(Db.challengeRandomID);
        Assert.Equal(0, PlayerPrefs.GetInt("Challenges_28"));

        // With 27 used, exactly three remain, so no reset happens and the choice must be 28, 29
        // and 30.
        for (int i = 1; i <= 27; i++) PlayerPrefs.SetInt("Challenges_" + i, i);
        new Host(folder);
        Assert.Equal(new[] { 28, 29, 30 }, Db.challengeID);
    }

    [Fact]
    public void OnlySelectedChallengesCount()
    {
        Play.MainScreen();
        // Challenge 3 is the second one chosen, so both of its counts land in challenge_2: 40 + 2
        // = 42. Id 9 was not chosen and adds nothing anywhere.
        Play.Challenges(7, 3, 6);
        Db.Challenge_Count(3, 40);
        Db.Challenge_Count(9, 40);
        Db.Challenge_Count(3, 2);
        Assert.Equal((0, 42, 0), (Db.challenge_1, Db.challenge_2, Db.challenge_3));
        Assert.Equal("42", Db.GetSelectedMissions(3, 2));
    }

    [Fact]
    public void SettingsKeepVolumesAndSwitchSignIn()
    {
        var host = Play.MainScreen();
        host.Run("press HeaderPanel.SettingClick");
        host.Run("press SettingPanel.sliderMusic 0.4");
        host.Run("press SettingPanel.sliderSound 0.2");
        // The music slider value is stored as is, while the background music plays at 0.4 * 0.7 =
        // 0.28. The button sound follows the sound slider directly at 0.2.
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0.28f, BGSound.Instance.BG_Sound.volume, 3);
        Assert.Equal(0.2f, BGSound.Instance.BT_Sound.volume, 3);

        host.Run("press SettingPanel.GoogleSignINClick");
        Assert.True(Main.settingPanel.googleLogOut.activeSelf && Main.headerPanel.userInfoObj.activeSelf);
        host.Run("press SettingPanel.GoogleLogoutClick");
        Assert.True(Main.settingPanel.googleSignIn.activeSelf && Main.headerPanel.googleSignObj.activeSelf);

        host.Run("press SettingPanel.CreditsClick");
        Assert.True(Main.settingPanel.creditObj.activeSelf && !Main.settingPanel.audioObj.activeSelf);
        host.Run("press SettingPanel.AudioClick");
        Assert.True(Main.settingPanel.audioObj.activeSelf);
        Assert.Contains("opened: http://studio.example/privacy-policy", host.Run("press SettingPanel.PrivacyPolicyClick"));
        Assert.Contains("[HeaderPanel]", host.Run("press SettingPanel.SettingBackClick"));
        // Closing settings must leave no alert counted as open.
        Assert.Equal(0, MainBaseManager.alertOpen);
    }

    [Fact]
    public void RewardVideosPayGoldOrFuelWhenOnline()
    {
        var host = Play.MainScreen();
        Assert.Contains("[RewardPanel]", host.Run("tap Reward"));
        Play.Challenges(1, 4, 2);
        // Starting from 10 gold and 12 fuel, the videos give 10 + 2 = 12 gold and 12 + 5 = 17
        // fuel. challenge_2 must read 2 after them.
        Assert.Contains("Earned +2 Gold", host.Run("press RewardPanel.GoldVideoClick"));
        Assert.Contains("Earned +5 FuelTanks", host.Run("press RewardPanel.FuelVideoClick"));
        Assert.Equal((12, 17, 2), (Db.totalGold, Db.totalFuelTanks, Db.challenge_2));
        Assert.Contains("[HeaderPanel]", host.Run("press RewardPanel.CloseReward"));
    }

    [Fact]
    public void EachSocialLinkPaysFiftyCoinsOnce()
    {
        var host = Play.MainScreen();
        Assert.Contains("[FreeCoins]", host.Run("tap Sharing"));
        Assert.Contains("opened: https://www.instagram.com/examplegamesstudio/", host.Run("press FreeCoins.InstagramFollow"));
        host.Run("press FreeCoins.InstagramFollow");
        host.Run("press FreeCoins.FacebookLike");
        // From 100 coins, Instagram and Facebook pay 50 each, making 200. The second Instagram
        // press pays nothing more.
        Assert.Equal(200, Db.totalCoins);
        Assert.True(Main.freeCoins.tickMark[1].enabled && Main.freeCoins.tickMark[0].enabled);

        // Offline, the Twitter link shows the no-connection message instead and the coins stay at
        // 200.
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Contains("No Internet Connection !", host.Run("press FreeCoins.TwitterFollow"));
        Assert.Equal(200, Db.totalCoins);
    }

    [Fact]
    public void EscapeOffersExitWithAnotherPosterEachTime()
    {
        var host = Play.MainScreen();
        // Six rounds check that each opening of the exit panel shows a poster other than the one
        // stored under RandomTexture beforehand. Install opens that poster's link and No closes
        // the panel.
        for (int i = 0; i < 6; i++)
        {
            int last = PlayerPrefs.GetInt("RandomTexture");
            Assert.Contains("[ExitPanel]", host.Run("key Escape"));
            int shown = Array.IndexOf(Main.posterTexture, Main.exitPanel.posterImage.texture);
            Assert.NotEqual(last, shown);
            Assert.Contains("opened: " + Main.moreGamesLink[shown], host.Run("press ExitPanel.InstallNowClick"));
            Assert.DoesNotContain("[ExitPanel]", host.Run("press ExitPanel.NoClick"));
        }
        Assert.Equal(0, MainBaseManager.alertOpen);
        Assert.Contains("the game quits", host.Run("press ExitPanel.YesClick"));
    }

    /// <summary>
    /// Starts mission 1 from the map and returns home from the pause panel, giving the screen text
    /// shown on arrival.
    /// </summary>
    static string PlayMissionOneAndGoHome(Host host)
    {
        Play.StartFromMap(host, 1);
        return host.Run("press PausePanel.HomeClick");
    }

    [Fact]
    public void RateOfferAfterPlayingStopsOnceRated()
    {
        var host = Play.Mission(1);
        // The first trip home offers a rating. Later closes it without rating, so the offer comes
        // back after the next mission. Rate Now opens the store page, and after that the offer
        // never shows again.
        Assert.Contains("[RateUS]", host.Run("press PausePanel.HomeClick"));
        Assert.Contains("opened: https://store.example/developer", host.Run("press RateUS.MoreGameClick"));
        Assert.DoesNotContain("[RateUS]", host.Run("press RateUS.RateUSLater"));
        Assert.Equal(0, MainBaseManager.alertOpen);

        Assert.Contains("[RateUS]", PlayMissionOneAndGoHome(host));
        Assert.Contains("opened: https://store.example/apps/this-game", host.Run("press RateUS.RateUSNow"));
        Assert.DoesNotContain("[RateUS]", PlayMissionOneAndGoHome(host));
    }

    [Fact]
    public void MarketingPosterOpensItsAppAndGivesTheScreenBack()
    {
        var host = Play.NewPlayer();
        host.Run("press StartPanel.TickClick");
        Assert.Contains("[Marketing]", host.Run("press StartPanel.GuestClick"));
        // While the marketing poster is open, tapping the map must not open mission selection. The
        // map only opens after the poster is pressed and closed.
        Assert.DoesNotContain("[SelectMission]", host.Run("tap Map"));
        string screen = host.Run("press Marketing.PosterClick");
        Assert.Contains("opened: https://apps.example/marketing-app", screen);
        Assert.DoesNotContain("[Marketing]", screen);
        Assert.Contains("[SelectMission]", host.Run("tap Map"));
    }

    [Fact]
    public void MissionMapShowsUnlockedMissionsAndTypesTheirGoal()
    {
        var host = Play.MainScreen();
        var map = Main.selectMission;
        Assert.DoesNotContain("[HeaderPanel]", host.Run("tap Map"));
        Assert.Equal("Select Mission", Main.headerPanel.titleTxt.text);
        var number = map.missionImg[0].GetComponentInChildren<Text>();
        Assert.True(number.enabled && number.text == "1");
        // Mission 2 is locked, so its number text exists but stays disabled.
        Assert.False(map.missionImg[1].GetComponentInChildren<Text>(true).enabled);
        Assert.Equal(map.missionTexHalloween[1], map.missionImg[0].texture);

        // Pressing locked mission 2 leaves Mission at 0. Pressing mission 1 keeps the start button
        // disabled until its goal has been typed out over 2 seconds, and only then stores Mission
        // as 1.
        host.Run("press SelectMission.SelectLevel 2");
        Assert.Equal(0, PlayerPrefs.GetInt("Mission"));
        host.Run("press SelectMission.SelectLevel 1");
        Assert.False(map.startBt.enabled);
        Assert.Contains("missionMsg: Drive a distance of 500", host.Run("wait 2"));
        Assert.True(map.startBt.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Mission"));

        host.Run("press SelectMission.NextMission");
        host.Run("wait 3");
        // After NextMission and 3 seconds the panel pivot has slid to between 1.4 and 1.5, and
        // PreviousMission sets the target pivot back to 0.5.
        Assert.InRange(map.mainPanel.pivot.x, 1.4f, 1.5f);
        host.Run("press SelectMission.PreviousMission");
        Assert.Equal(0.5f, map.mainPanelPivot);
        Assert.Contains("titleTxt: Home Base", host.Run("press HeaderPanel.MissionBackClick"));
        Assert.Equal(0, MainBaseManager.alertOpen);
    }

    [Fact]
    public void MapNumbersTheUnlockedPortMissions()
    {
        // With 31 missions unlocked, the map must number mission 31 and nothing beyond it.
        var host = Play.MainScreen(null, 31);
        string screen = host.Run("tap Map");
        Assert.Contains("Number: 31", screen);
        Assert.DoesNotContain("Number: 32", screen);
    }

    [Fact]
    public void StartingAMissionCostsFourFuelAndPicksItsCity()
    {
        var host = Play.MainScreen(null, 60);
        Play.Challenges(1, 2, 5);
        // Mission 31 needs two presses on the map and loads the Port scene. Fuel drops from 12 to
        // 12 - 4 = 8, and challenge_3 reads 4 afterwards.
        Assert.Contains("scene: Port", Play.StartFromMap(host, 31, presses: 2));
        Assert.Equal("8", Db.GetUserInfo(4));
        Assert.Equal(4, Db.challenge_3);

        // With only 3 tanks, fewer than the 4 needed, starting shows the refusal message and goes
        // back to the Main_Screen scene after 1.5 seconds.
        Db.totalFuelTanks = 3;
        host.Run("press PausePanel.HomeClick");
        host.Run("press RateUS.RateUSLater");
        host.Run("tap Map");
        host.Run("press SelectMission.SelectLevel 2");
        host.Run("wait 3");
        Assert.Contains("You dont have enough Fuel Tanks to Play !", host.Run("press SelectMission.StartMission"));
        Assert.Contains("scene: Main_Screen", host.Run("wait 1.5"));
    }

    [Fact]
    public void WorldObjectsOpenTheGarageTheStoreAndThePosterLink()
    {
        var host = Play.MainScreen();
        var first = Main.posterMaterial.mainTexture;
        // The billboard must change texture within 2 seconds. Tapping it opens the link of
        // whichever poster is then shown.
        host.Run("wait 2");
        Assert.NotEqual(first, Main.posterMaterial.mainTexture);
        int shown = Array.IndexOf(Main.posterTexture, Main.posterMaterial.mainTexture);
        Assert.Contains("opened: " + Main.moreGamesLink[shown], host.Run("tap Billboard"));
        Assert.Contains("titleTxt: Store", host.Run("tap Shop"));
        Assert.True(Main.shopPanel.goldShop.activeInHierarchy);
        host.Run("press HeaderPanel.ShopBackClick");
        Assert.Contains("scene: Garage", host.Run("tap Garage_Building"));
    }

    [Fact]
    public void FriendsPanelOpensAndClosesBackToTheHeader()
    {
        var host = Play.MainScreen();
        string screen = host.Run("press HeaderPanel.FBFriendsClick");
        Assert.Contains("[FBFriendsPanel]", screen);
        Assert.DoesNotContain("[HeaderPanel]", screen);
        screen = host.Run("press FBFriendsPanel.CloseClick");
        Assert.Contains("[HeaderPanel]", screen);
        Assert.DoesNotContain("[FBFriendsPanel]", screen);
    }

    [Fact]
    public void AchievementsAndLeaderboardShowTheSignInLists()
    {
        var host = Play.MainScreen();
        Leaderboard.Instance.unlockAchievement(Leaderboard.Instance.TEST_Achivment_6);
        Assert.Contains("shows Achievements: " + Leaderboard.Instance.TEST_Achivment_6 + " 100%", host.Run("press HeaderPanel.AchievementsClick"));
        Assert.Contains("shows Leaderboard: " + Social.localUser.userName, host.Run("press HeaderPanel.LeaderboardClick"));
    }
}
