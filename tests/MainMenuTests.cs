/*
 * Checks the main menu: its panels and Escape, the sensitivity option as TouchLook reads it,
 * starting from a seed, continuing a saved game, and the paid and unpaid ad flows. There is no
 * constructor here calling NewGame, so a test that needs the game scene calls NewGame itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainMenuTests : Play
{
    [Fact]
    public void Job01_PanelsOpenReturnAndEscapeQuits()
    {
        Run("click New Game");
        Assert.Contains("Open: Seed Panel\n", Run("show"));
        Run("click Back");
        Run("click Options");
        Assert.Contains("Open: Options Panel\n", Run("show"));
        // The first Escape closes Options and returns to the menu panel. Only the second one asks
        // to quit.
        Run("key Escape");
        Assert.Contains("Open: Menu Panel\n", Run("show"));
        Assert.False(PlayerLoop.QuitRequested);
        Run("key Escape");
        Assert.True(PlayerLoop.QuitRequested);
    }

    [Fact]
    public void Job02_SensitivityIsStoredAndReadByTouchLook()
    {
        Run("click Options");
        Run("click Sensitivity High");
        Assert.Equal((int)OptionsMeasure.High, PlayerPrefs.GetInt("Sensitivity"));
        Assert.Contains("Open: Menu Panel\n", Run("show"));
        NewGame();
        // The stored High option gives TouchLook a sensitivity of 30, twice the starting 15.
        Assert.Equal(30, Player.GetComponent<TouchLook>().sensitivityX);
    }

    [Fact]
    public void Job03_NewGameFromSeedMakesThatWorld()
    {
        Run("click New Game");
        Assert.True(int.Parse(Find("Seed Input").GetComponent<UIInput>().value) >= 0);
        Run("type Seed Input 12");
        // Sends OnClick straight to the object instead of through Run, so the loading label can be
        // checked before a frame runs. PlayerLoop only loads a requested level at the end of Step.
        Find("Start").SendMessage("OnClick");
        Assert.True(Find("Loading Label").GetComponent<UILabel>().enabled);
        Run("wait 0.05");
        Assert.Equal("Game Scene", Application.loadedLevelName);
        Assert.Equal(12, PlayerPrefs.GetInt("Seed"));
        // A fresh game stores GameStarted as 0. Trying again after death sets it to 1.
        Assert.Equal(0, PlayerPrefs.GetInt("GameStarted"));
        Assert.Contains(Tagged("Tree"), t => Vector3.Distance(t.transform.position, Player.transform.position) < 30);
        Assert.Contains("Health Bar: 1.00\nEnergy Bar: 1.00\n", Run("show"));
    }

    [Fact]
    public void Job04_ContinueBringsBackTheSavedGame()
    {
        Assert.Contains("Continue: disabled", Run("show"));
        // With no saved game, clicking Continue leaves the player on the main menu.
        Run("click Continue");
        Assert.Equal("Main Menu", Application.loadedLevelName);
        NewGame();
        Weapons.AddWeapon(Weapon.PickAxe);
        GameObject rocks = Approach(Tagged("Rocks")[0]);
        Vector3 spot = rocks.transform.position;
        Hit();
        Run("wait 0.6");
        int stones = Bag.GetNumItemsOfType(Item.Stone);
        Assert.True(stones >= 3);
        Bag.AddToBag(Item.Log, 2);
        Player.GetComponent<Crafting>().Craft(Craftable.TriceratopsSkull);
        Run("click Menu");
        Run("click Quit");
        Assert.Equal("Main Menu", Application.loadedLevelName);
        Run("click Continue");
        Run("wait 0.05");
        Assert.Equal("Game Scene", Application.loadedLevelName);
        Assert.Equal(new[] { Weapon.None, Weapon.PickAxe }, Weapons.Weapons);
        Assert.Null(Find("PickAxe Drop"));
        // The stone count is 2 lower after crafting the skull, and it stays so in the reloaded
        // game.
        Assert.Equal(stones - 2, Bag.GetNumItemsOfType(Item.Stone));
        Assert.Equal(Craftable.TriceratopsSkull, Tagged("Building").Single().GetComponent<Building>().OriginalBlueprint);
        // Rocks that were broken do not come back after the reload, and their spot stays in the
        // Terrain list.
        Assert.DoesNotContain(Tagged("Rocks"), r => r.transform.position == spot);
        Assert.True(Terrain.IsVectorInList(spot));
    }

    [Fact]
    public void Job05_RemoveAdsUnpaidKeepsTheAdsAndPaidHidesThem()
    {
        Run("click Remove Ads");
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
        Assert.True(StoreManager.TopBanner.IsVisible);
        BillingService.TestAnswerPaid = true;
        try
        {
            Run("click Remove Ads");
        }
        finally
        {
            BillingService.TestAnswerPaid = false;
        }
        Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
        Assert.Contains("Ad banner: hidden", Run("show"));
    }

    [Fact]
    public void Job06_AdsAreSetUpAndAnInterstitialShowsOnHalfTheStarts()
    {
        Assert.True(StoreManager.TopBanner.IsVisible);
        Run("wait 0.05");
        Assert.True(CallAds.InterstitialLoaded);
        int shown = 0;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialOpened += () => shown++;
        // Speeds up game time 25 times over the 40 starts.
        Time.timeScale = 25;
        for (int i = 0; i < 40; i++)
        {
            new GameObject("Start " + i).AddComponent<CallInterstitial>();
            Run("wait 0.1");
        }
        // A loose range around 20 of 40, so that roughly half the starts passes.
        Assert.InRange(shown, 6, 34);
    }

    [Fact]
    public void NoAdsSkipsTheBannerAndTheInterstitial()
    {
        PlayerPrefs.SetInt("NoAds", 1);
        // Clears the banner before the restart, so the assertion shows that the restart made none.
        StoreManager.TopBanner = null;
        int shown = 0;
        Host.Start(SaveFolder);
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialOpened += () => shown++;
        for (int i = 0; i < 10; i++) new GameObject("Start " + i).AddComponent<CallInterstitial>();
        Run("wait 0.6");
        Assert.Null(StoreManager.TopBanner);
        Assert.Equal(0, shown);
    }
}
