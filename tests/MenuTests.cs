/*
 * Exercises the menu, vehicle selection and the three level-selection layouts by loading scenes
 * through the GameTest helpers, tapping named objects, and reading back positions, active flags,
 * label texts, PlayerPrefs and the console log collected in Out. Each test starts from the engine
 * reset by the GameTest constructor, so saved points, car locks and levels are seeded with
 * PlayerPrefs before the first Load. Scene loads and URL opens are checked as lines in Out. A
 * Substring taken from an earlier index limits a check to what was logged after that point.
 * Wait(s) runs round(s × 30) host steps, so Wait(1.6f) is 48 frames.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuSlidesInAndOpensStoreAndVehicleSelection()
    {
        Load("menu");
        // 48 steps let the slide-in tweens settle at the end positions asserted below.
        Wait(1.6f);
        Assert.Equal("(2.40, 0.71, 0.00)", At("logo").ToString());
        Assert.Equal(2.58f, At("Play").x, 2);
        Assert.Equal(-2.6f, At("RateUs").x, 2);
        // Both buttons only log an OpenURL line, so the pages they request are read back from Out.
        Tap("MoreGames");
        Tap("RateUs");
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en", Out);
        Assert.Contains("OpenURL market://details?id=com.example.game", Out);
        Tap("Play");
        // The tap only requests the load, and it shows up in Out one step later.
        Host.Step();
        Assert.Contains("Loaded scene vehicleselection", Out);
    }

    [Fact]
    public void ExitDialogBlocksButtonsUntilNoAndYesQuits()
    {
        Load("menu");
        // Escape opens the exit dialog, and 0.6 s (18 steps) lets it slide to y = 0.
        Host.Press(KeyCode.Escape);
        Wait(0.6f);
        Assert.Equal(0f, At("Dialog").y, 2);
        Tap("Play");
        Tap("RateUs");
        // While the dialog is up, the Play and RateUs taps must log neither a load nor an OpenURL,
        // even after a further step.
        Host.Step();
        Assert.DoesNotContain("vehicleselection", Out);
        Assert.DoesNotContain("OpenURL", Out);
        Tap("No");
        Wait(0.6f);
        Assert.Equal(-15f, At("Dialog").y, 2);
        // The scene keeps running after Yes, and the later Play tap shows that No gave the buttons
        // back.
        Tap("Yes");
        Assert.True(Host.Quit);
        Tap("Play");
        Host.Step();
        Assert.Contains("Loaded scene vehicleselection", Out);
    }

    [Fact]
    public void MusicIsKeptAcrossScenesAndASecondCopyRemovesItself()
    {
        Load("menu");
        var music = O("BgSound");
        Load("vehicleselection");
        // The same object survives the scene change, so the music is carried across scenes instead
        // of being recreated.
        Assert.Same(music, O("BgSound"));
        Assert.Equal(0.9f, music.GetComponent<AudioSource>().volume);
        // Renaming the kept copy means a find by "BgSound" after the reload can only hit a new
        // copy. Its absence shows that the second copy removed itself and the first stayed as
        // Instance.
        music.name = "first";
        Load("menu");
        Assert.Null(GameObject.Find("BgSound"));
        // A destroyed GameObject converts to false, so this checks that the first copy is still
        // alive.
        Assert.True(music);
        Assert.Same(music.GetComponent<BgSoundController>(), BgSoundController.Instance);
    }

    [Fact]
    public void AdsAreSetUpOnTheFirstStartOnly()
    {
        Load("menu");
        // The first menu load sets up the banner, the interstitial and both video or interstitial
        // services. The static calls below are checked only through their log lines.
        Assert.Contains("Ad: banner sample-banner-id SmartBanner at Bottom", Out);
        Assert.Contains("Ad: banner sample-banner-id shown", Out);
        Assert.Contains("Ad: interstitial sample-interstitial-id load request", Out);
        Assert.Contains("Ad: Unity Ads initialised with sample-unity-game-id", Out);
        Assert.Contains("Ad: Chartboost interstitial cached at Default", Out);
        TsAdsManager.ShowUnityAd();
        TsAdsManager.ShowChartboost();
        TsAdsManager.HideAdmob();
        TsAdsManager.LoadMoreFun();
        Assert.Contains("Ad: Unity ad video shown", Out);
        Assert.Contains("Ad: Chartboost interstitial shown at Default", Out);
        Assert.Contains("Ad: banner sample-banner-id hidden", Out);
        Assert.Contains("OpenURL market://search?q=pub:JalvaNex", Out);
        // The log length before the reload marks where the second load's output begins, so only
        // that output is searched for banner setup.
        var before = Out.Length;
        Load("menu");
        Assert.DoesNotContain("Ad: banner", Out.Substring(before));
    }

    [Fact]
    public void AdSettingsPickBannerPlaceRequestKindAndStorePage()
    {
        // Menu applies these fields after the ads manager exists but before its first frame, so
        // its setup already uses them.
        Menu(ads =>
        {
            ads.BannerPosition = AMPosition.Top;
            ads.GameGenre = GameType.Game2D;
            ads.GameAccount = AccountName.BrataLio;
            // With an empty Unity game ID, ShowUnityAd shows no video, and the interstitial is
            // shown in its place.
            ads.PSUnityID = "";
        });
        Assert.Contains("Ad: banner sample-banner-id SmartBanner at Top", Out);
        Assert.Contains("load child-directed request", Out);
        TsAdsManager.ShowUnityAd();
        Assert.DoesNotContain("Unity ad video", Out);
        Assert.Contains("Ad: interstitial sample-interstitial-id shown", Out);
        TsAdsManager.LoadMoreFun();
        Assert.Contains("OpenURL market://search?q=pub:Top 3D Gamers", Out);
        // With the exit dialog flag set, RateUs opens no store page.
        GameManager.Instance.b_ExitDialogEnable = true;
        TsAdsManager.RateUs();
        Assert.DoesNotContain("market://details", Out);
    }

    [Fact]
    public void VehicleSelectionBuysAndPlaysACar()
    {
        // With 700 points, car 2 costs 299, so Buy must leave 401 in both PlayerPrefs and the
        // label.
        PlayerPrefs.SetInt("Points", 700);
        Load("menu");
        Load("vehicleselection");
        Assert.Equal("$700", Text("PointsText"));
        Assert.Equal("$0", Text("CostText"));
        Assert.True(Active("Select"));
        Tap("Next");
        Assert.Equal("$299", Text("CostText"));
        // A locked car shows Buy and the Lock icon and hides Select. After the purchase this
        // flips.
        Assert.True(Active("Car2") && Active("Buy") && Active("Lock"));
        Assert.False(Active("Car1") || Active("Select"));
        Tap("Buy");
        Assert.Equal(401, PlayerPrefs.GetInt("Points"));
        Assert.Equal("$401", Text("PointsText"));
        // CarLock2 = 1 is the saved mark that car 2 is owned.
        Assert.Equal(1, PlayerPrefs.GetInt("CarLock2"));
        Assert.True(Active("Select") && C<ParticleSystem>("UnlockParticles").isPlaying && C<AudioSource>("UnlockSound").isPlaying);
        Assert.False(Active("Buy") || Active("Lock"));
        Tap("Select");
        // Escape after Select must not go back: the log after vehicleselection has the playscreen
        // load and no menu load.
        Host.Press(KeyCode.Escape);
        Host.Step();
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentCar"));
        Assert.Contains("Loaded scene playscreen", Out);
        Assert.DoesNotContain("Loaded scene menu", Out.Substring(Out.IndexOf("vehicleselection")));
    }

    [Fact]
    public void CarsWrapBothWaysAndOwnedCarsShowSelect()
    {
        // Owning car 6 in advance means that wrapping back to it from car 1 shows Select rather
        // than Buy.
        PlayerPrefs.SetInt("CarLock6", 1);
        Load("menu");
        Load("vehicleselection");
        // Back from car 1 wraps to the last car (6), and Next from car 6 wraps to car 1.
        Tap("Back");
        Assert.Equal("$1499", Text("CostText"));
        Assert.True(Active("Car6") && Active("Select"));
        Assert.False(Active("Buy"));
        Tap("Next");
        Assert.Equal("$0", Text("CostText"));
        Assert.True(Active("Car1"));
        // Without a selection, Escape here returns to the menu.
        Host.Press(KeyCode.Escape);
        Host.Step();
        Assert.Contains("Loaded scene menu", Out.Substring(Out.IndexOf("vehicleselection")));
    }

    [Fact]
    public void BuyingWithoutEnoughPointsShowsOutOfCashForThreeSeconds()
    {
        // Two Next taps reach car 3, which costs more than the 500 points. Buy then only shows
        // OutOfCash and disables itself, with no points spent and no lock set.
        PlayerPrefs.SetInt("Points", 500);
        Load("menu");
        Load("vehicleselection");
        Tap("Next");
        Tap("Next");
        Tap("Buy");
        Wait(0.6f);
        Assert.Equal(Vector3.one.ToString(), Scale("OutOfCash").ToString());
        Assert.False(C<tk2dButton>("Buy").enabled);
        Assert.Equal(500, PlayerPrefs.GetInt("Points"));
        Assert.Equal(0, PlayerPrefs.GetInt("CarLock3"));
        // After 3 more seconds (90 steps) the badge is scaled back to zero and Buy works again.
        Wait(3f);
        Assert.Equal(Vector3.zero.ToString(), Scale("OutOfCash").ToString());
        Assert.True(C<tk2dButton>("Buy").enabled);
    }

    [Fact]
    public void LevelSelectionUnlocksHighlightsAndPlaysALevel()
    {
        // Level 3 is the highest unlocked level, so locks 1 to 3 are hidden and lock 4 is shown.
        // With these saved values the pages open at x = −12, the position one Next reaches in the
        // next test.
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("levelConditions", 7);
        Load("menu");
        Load("levelselection");
        Wait(0.3f);
        Assert.Equal(-12f, At("Pages").x, 2);
        Assert.False(Active("Lock1") || Active("Lock2") || Active("Lock3"));
        Assert.True(Active("Lock4"));
        // A click on locked level 4 must not offer Select. A click on level 2 moves the highlight
        // there and shows Select.
        O("LevelSelection").SendMessage("OnButtonClick", 4);
        Assert.False(Active("Select"));
        O("LevelSelection").SendMessage("OnButtonClick", 2);
        Assert.True(Active("Highlight2") && Active("Select"));
        Assert.False(Active("Highlight1"));
        Tap("Select");
        // Select saves the chosen level as levelConditions and shows Loading before any scene
        // change.
        Assert.Equal(2, PlayerPrefs.GetInt("levelConditions"));
        Assert.True(Active("Loading"));
        Assert.False(Active("Depth"));
        // GotoMenu, sent directly, loads playscreen. No menu load follows levelselection in the
        // log.
        O("LevelSelection").SendMessage("GotoMenu");
        Host.Step();
        Assert.Contains("Loaded scene playscreen", Out);
        Assert.DoesNotContain("Loaded scene menu", Out.Substring(Out.IndexOf("levelselection")));
    }

    [Fact]
    public void LevelPagesWrapAndAFreshInstallStartsAtLevelOne()
    {
        Load("menu");
        Load("levelselection");
        // On a fresh install, opening level selection writes 1 for both Level and levelConditions.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelConditions"));
        // Pages are 12 units apart. Next moves from 0 to −12, a second Next wraps back to 0, and
        // Back from 0 wraps to −12.
        Tap("Next");
        Wait(0.3f);
        Assert.Equal(-12f, At("Pages").x, 2);
        Tap("Next");
        Wait(0.3f);
        Assert.Equal(0f, At("Pages").x, 2);
        Tap("Back");
        Wait(0.3f);
        Assert.Equal(-12f, At("Pages").x, 2);
        Tap("Menu");
        Host.Step();
        Assert.Contains("Loaded scene menu", Out.Substring(Out.IndexOf("levelselection")));
    }

    [Fact]
    public void TileLevelMenuSlidesTilesInAndPlaysOnlyUnlockedLevels()
    {
        // After this registration, levelselection shows the tile layout whose end positions and
        // lock icons are checked below.
        Scenes.Register(nameof(LevelsScript));
        PlayerPrefs.SetInt("Level", 2);
        Load("menu");
        Load("levelselection");
        // 1.1 s (33 steps) lets the tiles finish sliding in.
        Wait(1.1f);
        Assert.Equal(-2.84f, At("L1").x, 2);
        Assert.Equal(2.9f, At("L4").x, 2);
        Assert.Equal(0.445, At("L2").y, 0.001);
        Assert.Equal(-1.2f, At("L6").y, 2);
        // With Level 2, lock icons l1 and l2 are hidden and l3 is shown. btnLevel 3 is therefore
        // ignored, while btnLevel 2 shows Loading, saves the level and loads playscreen.
        Assert.False(Active("l1") || Active("l2"));
        Assert.True(Active("l3"));
        O("LevelsMenu").SendMessage("btnLevel", 3);
        Assert.False(Active("Loading"));
        O("LevelsMenu").SendMessage("btnLevel", 2);
        Assert.True(Active("Loading"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelConditions"));
        Host.Step();
        Assert.Contains("Loaded scene playscreen", Out);
    }

    [Fact]
    public void PanelLevelMenuOpensOnTheLastLevelAndPagesWithArrows()
    {
        // Level 3 is unlocked and levelConditions is 8, so the panel opens on Level8 with Right
        // disabled, and a Right tap changes nothing.
        Scenes.Register(nameof(LevelsScript2));
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("levelConditions", 8);
        Load("menu");
        Load("levelselection");
        Assert.True(Active("Level8"));
        Assert.False(C<tk2dButton>("Right").enabled);
        Tap("Right");
        Assert.True(Active("Level8"));
        // Left moves to Level7 and enables Right again. Panels above level 3 show their Lock
        // child.
        Tap("Left");
        Assert.True(Active("Level7") && C<tk2dButton>("Right").enabled);
        Assert.False(Active("Level8"));
        Assert.False(O("Level3", "Lock").activeSelf);
        Assert.True(O("Level4", "Lock").activeSelf);
        // btnLevel on a locked level shows no Loading. On an unlocked level it shows an
        // interstitial, saves the level and loads playscreen.
        O("LevelsMenu").SendMessage("btnLevel", 4);
        Assert.False(Active("Loading"));
        O("LevelsMenu").SendMessage("btnLevel", 3);
        Assert.Contains("Ad: interstitial sample-interstitial-id shown", Out);
        Assert.Equal(3, PlayerPrefs.GetInt("levelConditions"));
        Host.Step();
        Assert.Contains("Loaded scene playscreen", Out);
    }

    [Fact]
    public void PanelArrowsStopAtTheFirstAndLastLevel()
    {
        Scenes.Register(nameof(LevelsScript2));
        Load("menu");
        Load("levelselection");
        Assert.True(Active("Level1"));
        Assert.False(C<tk2dButton>("Left").enabled);
        // Seven Right taps reach Level8 from Level1. The eighth tap checks that the last panel
        // does not move further and that Right stays disabled.
        for (var i = 0; i < 8; i++) Tap("Right");
        Assert.True(Active("Level8"));
        Assert.False(Active("Level7"));
        Assert.False(C<tk2dButton>("Right").enabled);
        Assert.True(C<tk2dButton>("Left").enabled);
    }
}
