/*
 * Checks the store through a test host: which tab each header button opens, what coins, fuel tanks
 * and trucks cost in gold, and that paid products only take effect while the billing client takes
 * payment. Results are read both from the described screen text and from the database and
 * PlayerPrefs. Tests that turn payment on turn it off again before they end.
 */
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    static ShopPanel Shop { get { return MainBaseManager.instance.shopPanel; } }

    [Fact]
    public void HeaderShowsTheDatabaseAndTheSignInState()
    {
        string folder = Play.NewFolder();
        string screen = Play.MainScreen(folder).Describe();
        Assert.Contains("coinTxt: 100 | goldTxt: 10 | fuelTxt: 12 | userNameTxt: Player", screen);
        Assert.Contains("shown: removeAdsObj, achievementObj, leaderboardObj, settingObj, googleSignObj", screen);

        // A new host on the same folder picks up both prefs: the sign-in flag swaps the sign-in
        // button for user info and the social user name, and the remove-ads value hides the
        // remove-ads button.
        PlayerPrefs.SetInt("isGoogleLogin", 1);
        PlayerPrefs.SetInt("MadSurvivorRemoveAds", 12345);
        screen = new Host(folder).Describe();
        Assert.Contains("userNameTxt: " + Social.localUser.userName, screen);
        Assert.Contains("shown: achievementObj, leaderboardObj, settingObj, userInfoObj", screen);
        Assert.Equal(Social.localUser.userName, Db.GetUserInfo(1));
    }

    [Fact]
    public void PlusButtonsOpenTheirTabAndBackRestoresHomeBase()
    {
        var host = Play.MainScreen();
        Assert.Contains("titleTxt: Store", host.Run("press HeaderPanel.CoinPlusClick"));
        Assert.True(Shop.coinShop.activeInHierarchy);
        host.Run("press ShopPanel.fuelTanksClick");
        Assert.True(Shop.fuelTankShop.activeInHierarchy && !Shop.coinShop.activeSelf);
        host.Run("press ShopPanel.trucksClick");
        // Reopening from the fuel button and picking trucks again must still bring the trucks view
        // to the front, so it ends as the last sibling.
        host.Run("press HeaderPanel.FuelPlusClick");
        host.Run("press ShopPanel.trucksClick");
        Assert.True(Shop.trucksShop.activeInHierarchy);
        Assert.Equal(Shop.trucksObject, Shop.trucksObject.parent.GetChild(Shop.trucksObject.parent.childCount - 1));
        Assert.Contains("titleTxt: Home Base", host.Run("press HeaderPanel.ShopBackClick"));
        Assert.False(Shop.gameObject.activeSelf);
        Assert.Equal(0, MainBaseManager.alertOpen);

        host.Run("tap Map");
        // From the map the gold shop does not open at once; after one second it shows, the mission
        // selector is closed and one alert counts as open.
        host.Run("press HeaderPanel.GoldPlusClick");
        Assert.False(Shop.gameObject.activeSelf);
        host.Run("wait 1");
        Assert.True(Shop.goldShop.activeInHierarchy);
        Assert.False(host.IsOpen(MainBaseManager.instance.selectMission));
        Assert.Equal(1, MainBaseManager.alertOpen);
    }

    [Theory]
    [InlineData("CoinPlusClick", 1)]
    [InlineData("GoldPlusClick", 2)]
    [InlineData("FuelPlusClick", 3)]
    public void StoreButtonsOfAPlaySceneOpenThatTab(string button, int tab)
    {
        var host = Play.Mission(1);
        Assert.Contains("scene: Main_Screen", host.Run("press FailedPanel." + button));
        // The tab number picks 1 coin, 2 gold or 3 fuel tank shop, and the Shop pref is expected
        // back at 0 afterwards.
        Assert.True(new[] { Shop.coinShop, Shop.goldShop, Shop.fuelTankShop }[tab - 1].activeInHierarchy);
        Assert.Equal(0, PlayerPrefs.GetInt("Shop"));
    }

    [Fact]
    public void CoinsCostGoldAndTheDoubleOfferIsSoldOnce()
    {
        var host = Play.MainScreen();
        Play.Challenges(6, 1, 2);
        host.Run("press HeaderPanel.CoinPlusClick");
        // Coin pack 1 trades 5 gold for 100 coins, so 100 coins and 10 gold become 200 and 5.
        Assert.Contains("coinTxt: 200 | goldTxt: 5", host.Run("press CoinPanel.coinPurchaseClick 1"));
        Assert.Equal(5, Db.challenge_1);

        // With only 5 gold, pack 2 is not bought: the gold shop opens and the coins stay at 200.
        host.Run("press CoinPanel.coinPurchaseClick 2");
        Assert.True(Shop.goldShop.activeSelf);
        Assert.Equal(200, Db.totalCoins);

        var panel = host.Find<CoinPanel>();
        Assert.True(panel.activefor24.activeSelf);
        Db.totalGold = 40;
        host.Run("press ShopPanel.coinClick");
        host.Run("press CoinPanel.coinPurchaseClick 2");
        // With the double offer active, pack 2 takes 20 of 40 gold and gives 200 coins; afterwards
        // the regular offer replaces the 24-hour one.
        Assert.Equal((400, 20), (Db.totalCoins, Db.totalGold));
        Assert.True(panel.everytime.activeSelf && !panel.activefor24.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("DayCounterForDoubleCoins"));

        Db.totalGold = 600;
        host.Run("press CoinPanel.coinPurchaseClick 8");
        Assert.Equal(400 + 25000, Db.totalCoins);
    }

    [Fact]
    public void GoldPacksPayOnlyWhenTheStoreTakesPayment()
    {
        var host = Play.MainScreen();
        host.Run("press HeaderPanel.GoldPlusClick");
        // Unpaid, the pack changes nothing, and neither the success handler nor SetGold can be
        // pressed as a button, so gold stays at 10.
        host.Run("press GoldPanel.goldPurchaseClick 2");
        Assert.Contains("no button GoldPanel.SuccessfullPurchaseGold", host.Run("press GoldPanel.SuccessfullPurchaseGold"));
        Assert.Contains("no button HeaderPanel.SetGold", host.Run("press HeaderPanel.SetGold 4000"));
        Assert.Equal(10, Db.totalGold);

        AndroidInAppPurchaseManager.Client.PayForPurchases(true);
        string screen = host.Run("press GoldPanel.goldPurchaseClick 2");
        Assert.Equal(35, Db.totalGold);
        Assert.Contains("You have Successfully Purchase 25 Gold !", screen);

        // Consuming the same product again credits another 25 gold, 35 becoming 60.
        AndroidInAppPurchaseManager.Client.Consume(GameBillingManagerExample.gold_Item_2);
        Assert.Equal(60, Db.totalGold);
        AndroidInAppPurchaseManager.Client.PayForPurchases(false);
    }

    [Fact]
    public void FuelTanksCostGold()
    {
        var host = Play.MainScreen();
        host.Run("press HeaderPanel.FuelPlusClick");
        // Fuel pack 2 trades 4 gold for 10 tanks, so 10 and 12 become 6 and 22.
        Assert.Contains("goldTxt: 6 | fuelTxt: 22", host.Run("press FuelPanel.fuelPurchaseClick 2"));
        // Pack 6 is not bought with 6 gold: the gold shop opens and gold and tanks are unchanged.
        host.Run("press FuelPanel.fuelPurchaseClick 6");
        Assert.True(Shop.goldShop.activeSelf);
        Assert.Equal((6, 22), (Db.totalGold, Db.totalFuelTanks));
    }

    [Fact]
    public void TrucksAreBoughtOnceAndShowTheirBadge()
    {
        var host = Play.MainScreen();
        Db.totalGold = 100;
        host.Run("press HeaderPanel.CoinPlusClick");
        host.Run("press ShopPanel.trucksClick");
        var trucks = host.Find<TrucksPanel>();
        Assert.False(trucks.purchased[0].enabled);

        // Truck 1 takes 50 of the 100 gold and is saved as 1; a second press charges nothing and
        // keeps the trucks tab open.
        host.Run("press TrucksPanel.truckPurchaseClick 1");
        Assert.True(trucks.purchased[0].enabled);
        Assert.Equal("1", Db.GetShop_Trucks(2, 1));
        Assert.Equal(50, Db.totalGold);
        host.Run("press TrucksPanel.truckPurchaseClick 1");
        Assert.Equal(50, Db.totalGold);
        Assert.True(Shop.trucksShop.activeSelf);

        // Truck 3 is not bought with the remaining 50 gold, so the gold shop opens and its record
        // stays 0.
        host.Run("press TrucksPanel.truckPurchaseClick 3");
        Assert.True(Shop.goldShop.activeSelf);
        Assert.Equal("0", Db.GetShop_Trucks(2, 3));
    }

    [Fact]
    public void RemoveAdsTakesEffectOnlyWhenPaid()
    {
        var host = Play.MainScreen();
        // The banner is up after 1.5 seconds, and an unpaid remove-ads press leaves the pref at 0.
        host.Run("wait 1.5");
        Assert.True(AdNetwork.bannerShown);
        host.Run("press HeaderPanel.RemoveAdsClick");
        Assert.Equal(0, PlayerPrefs.GetInt("MadSurvivorRemoveAds"));

        AndroidInAppPurchaseManager.Client.PayForPurchases(true);
        string screen = host.Run("press HeaderPanel.RemoveAdsClick");
        AndroidInAppPurchaseManager.Client.PayForPurchases(false);
        Assert.NotEqual(0, PlayerPrefs.GetInt("MadSurvivorRemoveAds"));
        Assert.DoesNotContain("removeAdsObj", screen);
        // Once paid, no banner comes back on the map or on returning to the main screen.
        Assert.DoesNotContain("[banner]", host.Run("tap Map"));
        Assert.DoesNotContain("[banner]", host.Run("press HeaderPanel.MissionBackClick"));
    }

    [Fact]
    public void BillingConnectsOnceWithEveryProduct()
    {
        // Loading the main screen twice must still leave one billing connection with all 8
        // products, remove-ads among them.
        Play.MainScreen();
        Play.MainScreen();
        Assert.Equal(1, AndroidInAppPurchaseManager.Client.connections);
        Assert.Equal(8, AndroidInAppPurchaseManager.Client.products.Count);
        Assert.Contains(GameBillingManagerExample.remove_Ads, AndroidInAppPurchaseManager.Client.products);
    }
}
