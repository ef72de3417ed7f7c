/*
 * Drives the play screen through ride requests, pick-up and drop-off, fuel use, the petrol
 * station, crashes, game over, pause, controls and level completion. Every run starts through
 * StartPlay, which goes through the menu, vehicle selection and Select as the game does. Physics
 * is faked with Host events: Park enters the parking point's trigger and pins the car on the
 * point, AtStation does the same for the petrol trigger, and speed is set directly on the car
 * controller. Timings are checked just before and just after they fall, counted at 30 steps per
 * second. Results are read from scales (one for shown, zero for hidden), y positions of sliding
 * screens, PlayerPrefs, play's public fields and the log.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Maps a Euler angle in the range 0 to 360 onto −180 to 180, so a hood tilted back reads −25
    /// instead of 335.
    /// </summary>
    static float Angle(float degrees) => degrees > 180f ? degrees - 360f : degrees;
    /// <summary>
    /// Scales are compared as strings, so small float noise below Vector3's printed precision is
    /// ignored.
    /// </summary>
    static string One => Vector3.one.ToString();
    static string Zero => Vector3.zero.ToString();

    /// <summary>Drives into the point's trigger, then stops on the point with its heading or the given yaw.</summary>
    static void Park(float? yaw = null)
    {
        var point = O("ParkingPoint").transform;
        // The step after Enter lets the point react to the trigger before the car is pinned. A yaw
        // other than the point's heading exercises the heading check.
        Host.Enter(Car, point.gameObject);
        Host.Step();
        Car.transform.position = point.position;
        Car.transform.rotation = yaw.HasValue ? Quaternion.Euler(0, yaw.Value, 0) : point.rotation;
    }

    static play AcceptRide(int seed = 1)
    {
        // 6.1 s lets the ride request appear, and 1.1 s after Accept lets its screen slide away.
        // The seed fixes Random, so the ride index rr repeats between runs.
        var p = StartPlay(seed);
        Wait(6.1f);
        Tap("AcceptButton");
        Wait(1.1f);
        return p;
    }

    static void AtStation()
    {
        // The car is placed on the trigger before Enter, and 0.6 s (18 steps) lets the refill
        // screen scale in.
        Car.transform.position = O("PetrolTrigger").transform.position;
        Host.Enter(Car, O("PetrolTrigger"));
        Wait(0.6f);
    }

    [Fact]
    public void PlayStartsWithTheSavedCarFollowedByMapAndCamera()
    {
        // Car 2 is saved as current and owned, so StartPlay must spawn Car2 as mainPlayer, with
        // the map, camera and player icon all following it.
        PlayerPrefs.SetInt("CurrentCar", 2);
        PlayerPrefs.SetInt("CarLock2", 1);
        PlayerPrefs.SetInt("Points", 55);
        var p = StartPlay();
        Assert.Same(O("Car2"), Car);
        Assert.Equal(p.startPos[p.rp].ToString(), Car.transform.position.ToString());
        // The start point index rp picks the heading: 0° for point 0 and 314° for the others.
        Assert.Equal(p.rp == 0 ? 0f : 314f, Car.transform.eulerAngles.y, 1);
        Assert.True(Car.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.Same(Car, C<KGFMapSystem>("Map").target);
        Assert.Same(Car, C<RCC_Camera>("RCCCamera").playerCar);
        Assert.Same(Car.transform, O("PlayerIcon").transform.parent);
        Assert.Equal("55", Text("PointsText"));
        Assert.Equal(One, Scale("Gas").ToString());
        // The ride request sound starts between 5.8 and 6.1 s after start, and the request screen
        // shows the child for ride rr.
        Wait(5.8f);
        Assert.False(C<AudioSource>("RideSound").isPlaying);
        Wait(0.3f);
        Assert.True(C<AudioSource>("RideSound").isPlaying);
        Assert.True(O("GiveRideScreen").transform.GetChild(p.rr).gameObject.activeSelf);
    }

    [Fact]
    public void RideRequestDiffersFromThePreviousAndAcceptPlacesThePickPoint()
    {
        // Both runs use seed 7 and so draw the same numbers. A different rr on the second run
        // shows that the request avoids the ride stored in GameManager.previousRide.
        var first = AcceptRide(7).rr;
        Host.Reset();
        var p = AcceptRide(7);
        Assert.NotEqual(first, p.rr);
        Assert.Equal(p.rr, GameManager.Instance.previousRide);
        Assert.Equal(4f, At("GiveRideScreen").y, 2);
        Assert.True(Active("ParkingPoint") && p.levelStarted && C<KGFMapIcon>("DestIcon").visible);
        // Pick positions and headings repeat every four rides, hence rr % 4.
        Assert.Equal(p.pickPos[p.rr % 4].ToString(), O("ParkingPoint").transform.position.ToString());
        Assert.Equal(p.pickRot[p.rr % 4].y, O("ParkingPoint").transform.eulerAngles.y, 1);
        // Entry rr lists the figures waiting for that ride (rr 0 to 9). Every listed figure must
        // be active and every other figure inactive.
        var waiting = new[] { "P1", "P2", "P4", "G2", "G1 P3", "P1", "G1", "G2 P2", "P4", "P3" }[p.rr].Split(' ');
        foreach (var figure in new[] { "G1", "G2", "P1", "P2", "P3", "P4" })
            Assert.Equal(System.Array.IndexOf(waiting, figure) >= 0, O("ParkingPoint", figure).activeSelf);
        Assert.Same(O("ParkingPoint", "Target1"), O("ParkingPoint", "G11").GetComponent<ChaseTarget>().target);
    }

    [Fact]
    public void CancelledRideIsAskedAgainAfterEightSeconds()
    {
        // Cancel hides the request. It is still away (y 4) at 7.6 s and back at y 2.2 by 9.6 s.
        StartPlay();
        Wait(6.1f);
        Tap("CancelButton");
        Wait(7.6f);
        Assert.Equal(4f, At("GiveRideScreen").y, 2);
        Wait(2f);
        Assert.Equal(2.2f, At("GiveRideScreen").y, 2);
    }

    [Fact]
    public void PickUpDriveAndDropOffPaysTheCountedFare()
    {
        PlayerPrefs.SetInt("Points", 100);
        var p = AcceptRide();
        // Parked on the pick point, the car is frozen with the horn playing within 1.6 s. By 6.3 s
        // the passenger is picked, the car is free, and the point has moved to the drop position.
        Park();
        Wait(1.6f);
        Assert.True(Frozen && C<AudioSource>("CarHornSound").isPlaying);
        Wait(4.7f);
        Assert.False(Frozen);
        Assert.True(p.picked);
        Assert.Equal(1, p.int_Counter);
        Assert.Equal(p.dropPos[p.rr % 4].ToString(), O("ParkingPoint").transform.position.ToString());
        // Two seconds at speed 60 lets the tk2dcam count grow. That count is the fare, shown in
        // Timer.
        Car.GetComponent<RCC_CarControllerV3>().speed = 60;
        Wait(2f);
        Car.GetComponent<RCC_CarControllerV3>().speed = 0;
        var fare = C<tk2dcam>("tk2dCamera").count;
        Assert.True(fare > 0);
        Assert.Equal(fare.ToString(), Text("Timer"));
        Park();
        // By 8.1 s after parking at the drop point the fare f is paid: 100 points become 100 + f.
        // The count, the point, the freeze and the ride flags are all cleared.
        Wait(8.1f);
        Assert.Equal(100 + fare, PlayerPrefs.GetInt("Points"));
        Assert.Equal((100 + fare).ToString(), Text("PointsText"));
        Assert.Equal(fare.ToString(), Text("RecievedAmount"));
        Assert.Equal(One, Scale("CashRecieved").ToString());
        Assert.Equal(0, C<tk2dcam>("tk2dCamera").count);
        Assert.False(Active("ParkingPoint") || Frozen || p.levelStarted || p.picked);
        Assert.Equal(0, p.int_Counter);
        // The cash badge is hidden again within 3.2 s, and the next request slides in within 12.7
        // s of drop-off.
        Wait(3.2f);
        Assert.Equal(Zero, Scale("CashRecieved").ToString());
        Wait(9.5f);
        Assert.Equal(2.2f, At("GiveRideScreen").y, 2);
    }

    [Fact]
    public void ParkingFillsOnlyNearThePointWithAMatchingHeading()
    {
        var p = AcceptRide();
        // With the point at 2°, parking at 92° is 90° off and fills nothing. 358° is only 4° off
        // across the wrap, so the bar shows.
        O("ParkingPoint").transform.rotation = Quaternion.Euler(0, 2, 0);
        Park(92f);
        Wait(2f);
        Assert.False(Active("ParkingBar") || Frozen);
        Car.transform.rotation = Quaternion.Euler(0, 358, 0);
        Wait(1f);
        Assert.True(Active("ParkingBar"));
        // One step away from the point restarts the fill. One second later the car is not yet
        // frozen, and 0.6 s after that it is.
        Car.transform.position += new Vector3(3, 0, 0);
        Host.Step();
        Car.transform.position -= new Vector3(3, 0, 0);
        Wait(1f);
        Assert.False(Frozen);
        Wait(0.6f);
        Assert.True(Frozen);
        Assert.Equal(0, p.int_Counter);
        Assert.True(C<AudioSource>("CarHornSound").isPlaying);
    }

    [Fact]
    public void DrivingDrainsFuelOneStepPerFuelCheckDistance()
    {
        StartPlay();
        // At speed 100 the first fuel step falls between 13.4 and 13.7 s and takes the clip height
        // from 1 to 0.9, a tenth per step, without the low-fuel badge.
        Car.GetComponent<RCC_CarControllerV3>().speed = 100;
        Wait(13.4f);
        Assert.Equal(1f, Fuel.ClipRect.height);
        Wait(0.3f);
        Assert.Equal(0.9f, Fuel.ClipRect.height, 3);
        Assert.Equal(Zero, Scale("LowFuel").ToString());
    }

    [Fact]
    public void LowFuelShowsTheBadgeForThreeSecondsAndBlinksRed()
    {
        StartPlay();
        // Starting the tank at half, one step by 14.2 s gives 0.4, which brings up LowFuel.
        Fuel.ClipRect = new UnityEngine.Rect(0, 0, 1, 0.5f);
        Car.GetComponent<RCC_CarControllerV3>().speed = 100;
        Wait(14.2f);
        Assert.Equal(0.4f, Fuel.ClipRect.height, 3);
        Assert.Equal(One, Scale("LowFuel").ToString());
        var red = false;
        // The loop steps once per pass and flags any frame with a zero green channel, catching a
        // red blink within one second.
        for (var i = 0; i < 30; i++, Host.Step()) red |= Fuel.color.g == 0f;
        Assert.True(red);
        Wait(2.5f);
        Assert.Equal(Zero, Scale("LowFuel").ToString());
    }

    [Fact]
    public void RunningOutOfFuelEndsTheRunWithTheFuelScreen()
    {
        StartPlay();
        // From 0.1 the next fuel step empties the tank. That ends the run with the fuel screen at
        // y 0, the badge hidden, an interstitial and time stopped.
        Fuel.ClipRect = new UnityEngine.Rect(0, 0, 1, 0.1f);
        Car.GetComponent<RCC_CarControllerV3>().speed = 100;
        Wait(14.5f);
        Assert.True(GameManager.Instance.gameOver);
        Assert.Equal(0f, At("OutOfFuelScreen").y, 2);
        Assert.Equal(Zero, Scale("LowFuel").ToString());
        Assert.Contains("Ad: Chartboost interstitial shown", Out);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void RefuellingCostsTwentyAndFillsTheTankAfterThePump()
    {
        PlayerPrefs.SetInt("Points", 100);
        StartPlay();
        // At half a tank with 100 points, Fill costs 20 and starts the pump camera and animation.
        // The bar stays at 0.5 until between 8.8 and 9.1 s, then jumps to full and releases the
        // car.
        Fuel.ClipRect = new UnityEngine.Rect(0, 0, 1, 0.5f);
        AtStation();
        Assert.Equal(One, Scale("PetrolRefillScreen").ToString());
        Assert.True(Frozen);
        Assert.Equal(Zero, Scale("Gas").ToString());
        Tap("FillButton");
        Assert.Equal(80, PlayerPrefs.GetInt("Points"));
        Assert.Equal("80", Text("PointsText"));
        Assert.True(O("PetrolStation", "Camera").activeSelf);
        Assert.True(O("PAnim", "pump").GetComponent<Animation>().IsPlaying("Filling"));
        Wait(8.8f);
        Assert.Equal(0.5f, Fuel.ClipRect.height);
        Wait(0.3f);
        Assert.Equal(1f, Fuel.ClipRect.height);
        Assert.False(O("PetrolStation", "Camera").activeSelf || Frozen);
        Assert.True(O("PAnim", "pump").GetComponent<Animation>().IsPlaying("Idle"));
        Assert.True(C<AudioSource>("PetrolSound").isPlaying);
        Assert.Equal(Zero, Scale("PetrolRefillScreen").ToString());
    }

    [Fact]
    public void FillFuelWhenFullOrShortOfPointsOnlySaysWhy()
    {
        PlayerPrefs.SetInt("Points", 100);
        StartPlay();
        AtStation();
        // With a full tank, Fill only shows AlreadyFull, which is gone within 4.6 s, and charges
        // nothing.
        Tap("FillButton");
        Wait(0.6f);
        Assert.Equal(One, Scale("AlreadyFull").ToString());
        Assert.Equal(100, PlayerPrefs.GetInt("Points"));
        Assert.False(Frozen);
        Wait(4f);
        Assert.Equal(Zero, Scale("AlreadyFull").ToString());
        // 10 points are short of the 20 price, so Fill shows OutOfCash and leaves the fuel level
        // and pump camera as they were.
        PlayerPrefs.SetInt("Points", 10);
        Fuel.ClipRect = new UnityEngine.Rect(0, 0, 1, 0.5f);
        Tap("FillButton");
        Wait(0.6f);
        Assert.Equal(One, Scale("OutOfCash").ToString());
        Assert.Equal(10, PlayerPrefs.GetInt("Points"));
        Assert.Equal(0.5f, Fuel.ClipRect.height);
        Assert.False(O("PetrolStation", "Camera").activeSelf);
    }

    [Fact]
    public void StationOpensOnceUntilTheCarLeavesAndNoClosesIt()
    {
        StartPlay();
        AtStation();
        // No closes the screen and frees the car. Staying in the trigger does not reopen it; an
        // Exit followed by a new Enter does.
        Tap("NoFillButton");
        Wait(0.7f);
        Assert.Equal(Zero, Scale("PetrolRefillScreen").ToString());
        Assert.False(Frozen);
        Assert.Equal(One, Scale("Gas").ToString());
        Wait(1f);
        Assert.Equal(Zero, Scale("PetrolRefillScreen").ToString());
        Host.Exit(Car, O("PetrolTrigger"));
        AtStation();
        Assert.Equal(One, Scale("PetrolRefillScreen").ToString());
    }

    [Fact]
    public void CrashesCostMoodOnceInThreeSecondsAndTheSeventhEndsTheRun()
    {
        StartPlay();
        var mood = O("PassengersMood", "Filling").GetComponent<tk2dClippedSprite>();
        // Two hits in one step cost mood only once (1 → 0.85, 0.15 per counted hit). Hits 3.1 s
        // apart each count, so after 0.7 the five more give 0.55, 0.4, 0.25, 0.1, and the seventh
        // takes the last 0.1 to 0 and ends the run.
        Host.Hit(Car, O("Hurdle"));
        Host.Hit(Car, O("Hurdle"));
        Assert.Equal(0.85f, mood.ClipRect.width, 3);
        Wait(3.1f);
        Host.Hit(Car, O("TrafficCar"));
        Assert.Equal(0.7f, mood.ClipRect.width, 3);
        for (var i = 0; i < 5; i++)
        {
            Assert.False(GameManager.Instance.gameOver);
            Wait(3.1f);
            Host.Hit(Car, O("Hurdle"));
        }
        Assert.Equal(0f, mood.ClipRect.width);
        Assert.True(GameManager.Instance.gameOver);
    }

    [Fact]
    public void TouchingAGameOverObjectEndsTheRun()
    {
        StartPlay();
        // Entering the zone sets gameOver at once. Within 0.7 s the screen is at y 0, a Unity
        // video is shown and time is stopped.
        Host.Enter(Car, O("GameOverZone"));
        Assert.True(GameManager.Instance.gameOver);
        Wait(0.7f);
        Assert.Equal(0f, At("game_over_screen_1").y, 2);
        Assert.Equal(Zero, Scale("Gas").ToString());
        Assert.Contains("Ad: Unity ad video shown", Out);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void RewardedContinueClearsGameOverAndGivesTheCarBack()
    {
        StartPlay();
        Host.Enter(Car, O("GameOverZone"));
        Wait(0.7f);
        // A Continue backed by a finished ad clears gameOver, slides the screen back to 15, frees
        // the car, sets the count to 60 and restarts time and audio.
        Tap("ContinueButton");
        Wait(0.5f);
        Assert.False(GameManager.Instance.gameOver);
        Assert.Equal(15f, At("game_over_screen_1").y, 2);
        Assert.False(Frozen);
        Assert.Equal(60, C<tk2dcam>("tk2dCamera").count);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(AudioListener.pause);
        Assert.Equal(One, Scale("Gas").ToString());
    }

    [Fact]
    public void ContinueNeedsAFinishedAdAndShowsTheErrorImageWhenNoneIsReady()
    {
        // With an empty Unity ID no ad is ready, so Continue shows ErrorImage. Skipped or failed
        // results are only logged, leaving the run over and the count not at 60.
        StartPlay(ads: ads => ads.PSUnityID = "");
        Host.Enter(Car, O("GameOverZone"));
        Wait(0.7f);
        Tap("ContinueButton");
        Assert.True(Active("ErrorImage"));
        O("tk2dCamera").SendMessage("HandleShowResult", ShowResult.Skipped);
        O("tk2dCamera").SendMessage("HandleShowResult", ShowResult.Failed);
        Assert.Contains("The ad was skipped before reaching the end.", Out);
        Assert.Contains("The ad failed to be shown.", Out);
        Assert.True(GameManager.Instance.gameOver);
        Assert.NotEqual(60, C<tk2dcam>("tk2dCamera").count);
    }

    [Fact]
    public void PauseFreezesTheGameAndResumeGivesControlBack()
    {
        StartPlay();
        // Pause stops time and audio, freezes the car and hides the gas control. Resume undoes all
        // of it and plays the ride sound.
        Tap("pause_button");
        Wait(0.3f);
        Assert.True(GameManager.Instance.pause && Frozen && AudioListener.pause);
        Assert.Equal(0f, At("pause_screen").y, 2);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Zero, Scale("Gas").ToString());
        Tap("ResumeButton");
        Wait(0.6f);
        Assert.False(GameManager.Instance.pause || Frozen);
        Assert.Equal(15f, At("pause_screen").y, 2);
        Assert.Equal(One, Scale("Gas").ToString());
        Assert.True(C<AudioSource>("RideSound").isPlaying);
    }

    [Fact]
    public void PauseIsIgnoredAfterGameOver()
    {
        StartPlay();
        // Once gameOver is set, the pause button leaves pause false and the pause screen up at 15.
        Host.Enter(Car, O("GameOverZone"));
        Tap("pause_button");
        Wait(0.3f);
        Assert.False(GameManager.Instance.pause);
        Assert.Equal(15f, At("pause_screen").y, 2);
    }

    [Fact]
    public void SteeringChoiceControlSwitchAndHorn()
    {
        StartPlay();
        // Each steering choice sets the RCC flag and dims the other button to alpha 130/255.
        // ChangeControllesButton toggles the flag, swaps the wheel and the arrows, hides HornBt1
        // and switches the sprite between 0 and 1.
        Tap("SteeringBt");
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.Equal(130f / 255f, C<tk2dSprite>("RightLeftBt").color.a, 3);
        Tap("RightLeftBt");
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.Equal(130f / 255f, C<tk2dSprite>("SteeringBt").color.a, 3);
        Tap("ChangeControllesButton");
        Assert.True(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.Equal(One, Scale("SteeringWheel").ToString());
        Assert.Equal(Zero, Scale("Right").ToString());
        Assert.False(O("pause_button", "HornBt1").activeSelf);
        Assert.Equal(1, C<tk2dSprite>("ChangeControllesButton").spriteId);
        Tap("ChangeControllesButton");
        Assert.Equal(Zero, Scale("SteeringWheel").ToString());
        Assert.Equal(One, Scale("Left").ToString());
        Assert.Equal(0, C<tk2dSprite>("ChangeControllesButton").spriteId);
        Tap("HornBt1");
        Assert.True(C<AudioSource>("HornSound").isPlaying);
    }

    [Fact]
    public void CompletingTheHighestLevelUnlocksTheNextAndLeadsToLevelSelection()
    {
        // Level equals levelConditions (3), so completing it raises Level to 4. The screen shows
        // within 6.2 s with an interstitial, time stopped and pause refused.
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("levelConditions", 3);
        StartPlay();
        O("GameController").SendMessage("CallLevelComplete");
        Wait(6.2f);
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0f, At("level_complete_screen").y, 2);
        Assert.Contains("Ad: Chartboost interstitial shown", Out);
        Assert.Equal(0f, Time.timeScale);
        Tap("pause_button");
        Assert.False(GameManager.Instance.pause);
        Tap("NextLevelButton");
        Host.Step();
        // Next saves the new level as levelConditions and loads level selection.
        Assert.Equal(4, PlayerPrefs.GetInt("levelConditions"));
        Assert.Contains("Loaded scene levelselection", Out);
    }

    [Fact]
    public void LevelTenShowsTheFinalScreenAndOlderLevelsUnlockNothing()
    {
        // Completing level 10 shows the game-complete screen in place of level-complete and keeps
        // Level at 10.
        PlayerPrefs.SetInt("Level", 10);
        PlayerPrefs.SetInt("levelConditions", 10);
        StartPlay();
        play.playScript.LevelComplete();
        Wait(1.1f);
        Assert.Equal(10, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0f, At("game_complete_screen").y, 2);
        Assert.Equal(15f, At("level_complete_screen").y, 2);
        PlayerPrefs.SetInt("Level", 5);
        PlayerPrefs.SetInt("levelConditions", 3);
        StartPlay();
        // Completing level 3 while Level is 5 unlocks nothing, and Finished ends with a menu load.
        play.playScript.LevelComplete();
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Tap("FinishedButton");
        Host.Step();
        Assert.EndsWith("Loaded scene menu\n", Out.Replace("\r", ""));
    }

    [Fact]
    public void ReplayReloadsTheLevelAndMenuShowsAnAdFirst()
    {
        PlayerPrefs.SetInt("levelConditions", 2);
        StartPlay();
        // Replay reloads playscreen without touching levelConditions.
        Tap("ReplayButton");
        Host.Step();
        Assert.EndsWith("Loaded scene playscreen\n", Out.Replace("\r", ""));
        Assert.Equal(2, PlayerPrefs.GetInt("levelConditions"));
        Host.Step();
        Tap("CompleteMenuButton");
        // The menu button shows Loading first. The menu load comes between 1.5 and 1.7 s later,
        // immediately after an interstitial line.
        Assert.True(O("tk2dCamera", "Loading").activeSelf);
        Wait(1.5f);
        Assert.DoesNotContain("Loaded scene menu", Out.Substring(Out.LastIndexOf("playscreen")));
        Wait(0.2f);
        Assert.Contains("Ad: interstitial sample-interstitial-id shown\nLoaded scene menu", Out.Replace("\r", ""));
    }

    [Fact]
    public void LevelTaskScreenStartsTheLevel()
    {
        var p = StartPlay();
        // Start hides the task screen within 0.2 s and starts the level and the music. No ride
        // request sound follows by 6.2 s.
        Tap("StartLevelButton");
        Wait(0.2f);
        Assert.Equal(15f, At("level_task_screen").y, 2);
        Assert.True(p.levelStarted && C<AudioSource>("BgSound").isPlaying);
        Wait(6f);
        Assert.False(C<AudioSource>("RideSound").isPlaying);
    }

    [Fact]
    public void GarageZoneOffersTheGarage()
    {
        StartPlay();
        // The garage screen slides to y 1 on entry and back to 4 on exit or Cancel. GarageButton
        // loads vehicle selection.
        Host.Enter(Car, O("GarageZone"));
        Wait(1.1f);
        Assert.Equal(1f, At("GarageScreen").y, 2);
        Host.Exit(Car, O("GarageZone"));
        Wait(1.1f);
        Assert.Equal(4f, At("GarageScreen").y, 2);
        Host.Enter(Car, O("GarageZone"));
        Wait(1.1f);
        Tap("CancelGarageButton");
        Wait(1.1f);
        Assert.Equal(4f, At("GarageScreen").y, 2);
        Tap("GarageButton");
        Host.Step();
        Assert.Contains("Loaded scene vehicleselection", Out);
    }

    [Fact]
    public void GarageWorkerWalksUpAndOpensTheHood()
    {
        StartPlay();
        var worker = O("GarageZone");
        // Adding the components at runtime makes the garage zone object itself walk. After 4.2 s
        // it stands at its repair spot facing 125° and plays Repairing, with the hood script
        // enabled.
        worker.AddComponent<Animation>();
        worker.AddComponent<GarageWorker>();
        Wait(4.2f);
        Assert.Equal("(2.15, -1.30, 14.85)", worker.transform.localPosition.ToString());
        Assert.Equal(125f, worker.transform.eulerAngles.y, 1);
        Assert.True(worker.GetComponent<Animation>().IsPlaying("Repairing"));
        var hood = O("Car1", "Model").transform.Find("Hood").Find("OpenHood");
        Assert.True(hood.GetComponent<OpenHood>().enabled);
        // The hood opens to −25° within 2.1 s and is closed again 8 s later.
        Wait(2.1f);
        Assert.Equal(-25f, Angle(hood.localEulerAngles.x), 1);
        Wait(8f);
        Assert.Equal(0f, Angle(hood.localEulerAngles.x), 1);
    }

    [Fact]
    public void FlowerChoiceAndOkStartTheLevelWithItsStoryHint()
    {
        PlayerPrefs.SetInt("levelConditions", 3);
        var p = StartPlay();
        // Purple saves CurrentFlower 4 and shows ok. Red then saves 1, and the car and both
        // passenger animations show only RedFlowers.
        Tap("PurpleButton");
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentFlower"));
        Assert.True(O("tk2dCamera", "DecorationButtons").transform.Find("ok").gameObject.activeSelf);
        Tap("RedButton");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentFlower"));
        foreach (var owner in new[] { Car, p.pickAnim1, p.dropAnim1 })
        {
            var limo = owner.transform.Find("Limo");
            Assert.True(limo.Find("RedFlowers").gameObject.activeSelf);
            Assert.False(limo.Find("PurpleFlowers").gameObject.activeSelf || limo.Find("WhiteFlowers").gameObject.activeSelf);
        }
        // ok hides the buttons, camParent and the swipe tutorial, frees the car, starts the level
        // and shows the story hint for level 3.
        Tap("ok");
        Assert.Equal(15f, At("DecorationButtons").y, 2);
        Assert.False(O(Car.name, "camParent").activeSelf || Active("SwipeTutorial") || Frozen);
        Assert.True(p.m_camera.activeSelf && p.levelStarted);
        Assert.True(O("pause_button", "Story3-1").activeSelf);
        Assert.False(O("pause_button", "Story1-1").activeSelf);
    }

    [Fact]
    public void FadeDarkensThenClearsAndHidesTheImage()
    {
        StartPlay();
        // Fading shows FadeImage partly dark at 0.5 s. By 3.5 s it is transparent and hidden,
        // while FadeProcess stays true.
        O("GameController").SendMessage("start_fading");
        Wait(0.5f);
        Assert.True(Active("FadeImage"));
        Assert.InRange(C<UnityEngine.UI.Image>("FadeImage").color.a, 0.3f, 0.9f);
        Wait(3f);
        Assert.False(Active("FadeImage"));
        Assert.Equal(0f, C<UnityEngine.UI.Image>("FadeImage").color.a);
        Assert.True(GameManager.Instance.FadeProcess);
    }
}
