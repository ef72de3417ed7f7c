/*
 * A scene is built when Host runs its registered builder at the end of a frame. Every object made
 * here therefore exists before any of their Start methods run in the next step. All helpers go
 * through Make, which parents, places and sets the active state. Hidden, Shrunk, Sound, Text and
 * Rect are variants of it, and With and Tagged chain on the object they return. Most objects are
 * only named or tagged, with no field pointing at them, so scripts must reach them through
 * lookups.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

/// <summary>
/// The scenes the game loads by name, built in code with the objects and components their scripts
/// look up, as the editor would have saved them. Buttons are tk2dButtons wired to their handlers.
/// </summary>
public static class Scenes
{
    /// <summary>Registers the four scenes; levelMenu picks the script of the level selection scene.</summary>
    public static void Register(string levelMenu = nameof(LevelController))
    {
        // Host destroys the old scene's root objects before it looks up the name, so an
        // unregistered name logs an error and leaves an empty scene.
        Host.Scenes["menu"] = Menu;
        Host.Scenes["vehicleselection"] = VehicleSelection;
        // The (Action) cast gives the conditional a common type for its method groups; any other
        // name falls back to LevelSelection.
        Host.Scenes["levelselection"] = levelMenu == nameof(LevelsScript) ? LevelsTiles
            : levelMenu == nameof(LevelsScript2) ? (Action)LevelsPanels : LevelSelection;
        Host.Scenes["playscreen"] = PlayScreen;
    }

    /// <summary>
    /// x, y and z are local to the parent, or world values for a root. A root that is not kept is
    /// destroyed on the next scene load. Passing active false makes Host's Start and Update passes
    /// skip the object until it is activated.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, params Type[] types)
    {
        var g = new GameObject(name, types);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    static GameObject Hidden(string name, GameObject parent = null) => Make(name, parent, active: false);

    /// <summary>
    /// Only y can be given here, so callers that need x overwrite localPosition afterwards, as Play
    /// and RateUs in Menu do.
    /// </summary>
    static GameObject Button(string name, GameObject parent, GameObject target, string message, float y = 0)
    {
        var g = Make(name, parent, y: y);
        var b = g.AddComponent<tk2dButton>();
        b.targetObject = target;
        b.messageName = message;
        return g;
    }

    /// <summary>
    /// Zero scale leaves the object active but invisible; FuelRefilling grows PetrolRefillScreen
    /// from it with iTween.ScaleTo.
    /// </summary>
    static GameObject Shrunk(string name, GameObject parent = null)
    {
        var g = Make(name, parent);
        g.transform.localScale = Vector3.zero;
        return g;
    }

    /// <summary>
    /// Returns the object rather than the component, so calls chain as
    /// Make(...).With&lt;A&gt;().With&lt;B&gt;().
    /// </summary>
    static GameObject With<T>(this GameObject g) where T : Component
    {
        g.AddComponent<T>();
        return g;
    }

    static GameObject Tagged(this GameObject g, string tag)
    {
        g.tag = tag;
        return g;
    }

    static GameObject Sound(string name, GameObject parent = null) => Make(name, parent).With<AudioSource>();
    static GameObject Text(string name, GameObject parent = null) => Make(name, parent).With<tk2dTextMesh>();
    static GameObject Rect(string name, GameObject parent) => Make(name, parent, types: typeof(RectTransform));

    public static void Menu()
    {
        // Camera.main takes an active object tagged MainCamera with an enabled Camera, so this is
        // the menu's main camera.
        Make("Main Camera", z: -10).Tagged("MainCamera").With<Camera>();
        Sound("BgSound").With<BgSoundController>();
        // The ads fields are set here, before the manager's Start runs in the next step.
        var ads = Make("AdsManager").AddComponent<TsAdsManager>();
        ads.BannerPosition = AMPosition.Bottom;
        ads.GameAccount = AccountName.JalvaNex;
        ads.GameGenre = GameType.Game3D;
        ads.PSBannerID = "sample-banner-id";
        ads.PSInterstitialID = "sample-interstitial-id";
        ads.PSUnityID = "sample-unity-game-id";
        ads.GooglePackage = "com.example.game";
        // MainMenuEfftecs is the message target of every menu button below, including Yes and No
        // under Dialog.
        var menu = Make("MainMenu").With<MainMenuEfftecs>();
        Make("logo", x: -10, y: 0.71f);
        Button("Play", null, menu, "btnPlay").transform.localPosition = new Vector3(10, -1, 0);
        Button("RateUs", null, menu, "btnRateUs").transform.localPosition = new Vector3(-10, -1, 0);
        Button("MoreGames", null, menu, "btnFun", -2.5f);
        var dialog = Make("Dialog", y: -15);
        Button("Yes", dialog, menu, "btnYes");
        Button("No", dialog, menu, "btnNo");
        Make("Background").With<Renderer>();
        Make("collision").With<ParticleSystem>().With<Renderer>();
        Make("partical1").With<ParticleSystem>().With<Renderer>();
    }

    public static void VehicleSelection()
    {
        // The buttons target this root, so their messages reach the VehicleSelection script on it.
        var scene = Make("VehicleSelection");
        var select = scene.AddComponent<VehicleSelection>();
        select.mainObj = Make("Cars");
        for (var i = 1; i <= 6; i++) Make("Car" + i, select.mainObj);
        // Filling is a child of the hidden Loading, so its clipped sprite stays inactive until
        // Loading is shown.
        select.loadingMenu = Hidden("Loading");
        select.filling = Make("Filling", select.loadingMenu).With<tk2dClippedSprite>();
        select.selectBt = Button("Select", null, scene, "PlayButton");
        select.buyBt = Button("Buy", null, scene, "BuyButton");
        select.lockImg = Make("Lock");
        // No field is assigned for these texts, the out-of-cash notice, the particles or the
        // sound; only lookups reach them.
        Text("PointsText");
        Text("CostText");
        Shrunk("OutOfCash");
        Make("UnlockParticles").With<ParticleSystem>();
        Sound("UnlockSound");
        Button("Next", null, scene, "NextButton");
        Button("Back", null, scene, "BackButton");
        Button("Menu", null, scene, "GotoMenu");
    }

    public static void LevelSelection()
    {
        var scene = Make("LevelSelection");
        var levels = scene.AddComponent<LevelController>();
        levels.mainObj = Make("Pages");
        levels.pos = new[] { new Vector3(0, 0, 0), new Vector3(-12, 0, 0) };
        // The three arrays have ten slots each, filled index for index in the loop below.
        levels.levelsButton = new GameObject[10];
        levels.levelsLock = new GameObject[10];
        levels.levelsHighliter = new GameObject[10];
        for (var i = 0; i < 10; i++)
        {
            // Five buttons to a page: level i (from 0) sits at x = 12 * (i / 5) + 2 * (i % 5), so
            // Level1 to Level5 are at 0 to 8 and Level6 to Level10 at 12 to 20. The -12 in pos[1]
            // matches that page width.
            levels.levelsButton[i] = Make("Level" + (i + 1), levels.mainObj, x: 12 * (i / 5) + 2 * (i % 5));
            // Each lock and highlight is a child of its button; locks start visible and highlights
            // hidden.
            levels.levelsLock[i] = Make("Lock" + (i + 1), levels.levelsButton[i]);
            levels.levelsHighliter[i] = Hidden("Highlight" + (i + 1), levels.levelsButton[i]);
        }
        levels.loadingMenu = Hidden("Loading");
        levels.filling = Make("Filling", levels.loadingMenu).With<tk2dClippedSprite>();
        levels.selectBt = Button("Select", null, scene, "PlayButton");
        Make("Depth", Make("Main"));
        // These three are kept in no field and reach the script only through the messages they
        // send.
        Button("Next", null, scene, "NextButton");
        Button("Back", null, scene, "BackButton");
        Button("Menu", null, scene, "GotoMenu");
    }

    /// <summary>The level menu of LevelsScript: eight tiles L1-L8 and their locks l1-l8.</summary>
    public static void LevelsTiles()
    {
        // Only loadingMenu is assigned; the tiles and locks are roots that can be found only by
        // name.
        var levels = Make("LevelsMenu").AddComponent<LevelsScript>();
        for (var i = 1; i <= 8; i++)
        {
            Make("L" + i);
            Make("l" + i);
        }
        levels.loadingMenu = Hidden("Loading");
    }

    /// <summary>The level menu of LevelsScript2: one panel a level, with Left and Right arrows.</summary>
    public static void LevelsPanels()
    {
        var scene = Make("LevelsMenu");
        var levels = scene.AddComponent<LevelsScript2>();
        // The eight levels are hidden roots, and each lock is a child of its level, so a lock
        // shows only while its level is active. All the locks share the name Lock, so a name
        // lookup can't tell them apart.
        levels.Levels = Enumerable.Range(1, 8).Select(i => Hidden("Level" + i)).ToArray();
        levels.locks = levels.Levels.Select(l => Make("Lock", l)).ToArray();
        levels.loadingMenu = Hidden("Loading");
        // This Filling is not assigned to any field, unlike the clipped sprites in the other level
        // menus.
        Make("Filling", levels.loadingMenu).With<tk2dClippedSprite>();
        Button("Left", null, scene, "leftBtnFunc");
        Button("Right", null, scene, "rightBtnFunc");
    }

    /// <summary>
    /// Returns the owner, not the Limo, so callers keep chaining on the car or the anchor.
    /// </summary>
    static GameObject Limo(GameObject owner)
    {
        var limo = Make("Limo", owner);
        foreach (var colour in new[] { "RedFlowers", "WhiteFlowers", "PinkFlowers", "PurpleFlowers" }) Make(colour, limo);
        return owner;
    }

    public static void PlayScreen()
    {
        // play and tk2dcam sit on separate roots. Buttons that target game reach play's handlers,
        // and those that target cam reach tk2dcam's.
        var game = Make("GameController");
        var p = game.AddComponent<play>();
        var cam = Make("tk2dCamera");
        var hud = cam.AddComponent<tk2dcam>();

        // The RCC camera carries the MainCamera tag, so Camera.main returns it while it is active.
        p.m_camera = Make("RCCCamera").Tagged("MainCamera").With<Camera>().With<RCC_Camera>();
        p.map = Make("Map").With<KGFMapSystem>();
        p.playerIcon = Make("PlayerIcon", p.map);
        p.destIcon2 = Make("DestIcon", p.map).With<KGFMapIcon>();
        p.fadeImg = Hidden("FadeImage").With<Image>();
        p.startPos = new[] { new Vector3(0, 0, 0), new Vector3(20, 0, 0) };
        p.pickPos = new[] { new Vector3(0, 0, 50), new Vector3(50, 0, 50), new Vector3(-50, 0, 50), new Vector3(0, 0, -50) };
        p.dropPos = new[] { new Vector3(100, 0, 0), new Vector3(100, 0, 100), new Vector3(-100, 0, 100), new Vector3(-100, 0, 0) };
        // As play.GiveRide reads them: the y field holds the yaw in degrees.
        p.pickRot = new[] { new Quaternion(0, 0, 0, 0), new Quaternion(0, 90, 0, 0), new Quaternion(0, 180, 0, 0), new Quaternion(0, 270, 0, 0) };
        // dropRot uses the same yaw-in-y layout and pairs index for index with dropPos.
        p.dropRot = new[] { new Quaternion(0, 0, 0, 0), new Quaternion(0, 90, 0, 0), new Quaternion(0, 180, 0, 0), new Quaternion(0, 270, 0, 0) };

        for (var i = 0; i < 6; i++)
        {
            // The six cars stand in a row at x 0, 5, ... 25 and z -200. p.cars is indexed, not
            // added to, so it must already have six slots.
            var car = Make("Car" + (i + 1), x: 5 * i, z: -200).With<Rigidbody>().With<BoxCollider>().With<RCC_CarControllerV3>().With<CollisionScript>();
            // OpenHood sits under Model/Hood with its script disabled, so its Start and Update
            // wait until it is enabled.
            Make("OpenHood", Make("Hood", Make("Model", car))).AddComponent<OpenHood>().enabled = false;
            var body = Make("Body", car);
            foreach (var figure in new[] { "P1", "P2", "P3", "P4", "G1", "G2" }) Hidden(figure, body);
            Limo(car);
            Make("camParent", car);
            p.cars[i] = car;
        }
        // Since Limo returns its owner, play gets the anchor objects, each with its own Limo and
        // flower children.
        p.pickAnim1 = Limo(Make("PickAnim"));
        p.dropAnim1 = Limo(Make("DropAnim"));

        // ParkingPoint starts inactive, so checkDistance and the walkers under it get no Start or
        // Update until it is activated.
        var point = Make("ParkingPoint", active: false).Tagged("Finish").With<BoxCollider>();
        p.parkingPoint = point;
        foreach (var figure in new[] { "G1", "G2", "P1", "P2", "P3", "P4" }) Hidden(figure, point);
        foreach (var walker in new[] { "G11", "G22", "P11", "P22", "P33", "P44" }) Hidden(walker, point).With<NavMeshAgent>().With<ChaseTarget>();
        foreach (var target in new[] { "Target1", "Target2", "T1", "T2" }) Make(target, point, x: 2);
        var parking = point.AddComponent<checkDistance>();
        parking.bar = Hidden("ParkingBar", cam);
        parking.filling = Make("BarFilling", parking.bar).With<tk2dClippedSprite>();
        // A ClipRect of width 0 starts the parking bar empty.
        parking.filling.GetComponent<tk2dClippedSprite>().ClipRect = new UnityEngine.Rect(0, 0, 0, 1);

        var station = Make("PetrolStation", x: 30, z: -30);
        Hidden("Camera", station).With<Camera>();
        Make("pump", Make("PAnim", station)).With<Animation>();
        // PetrolTrigger sits at the station's own position; FuelRefilling measures its 1.5
        // stopping distance from there.
        Make("PetrolTrigger", station).Tagged("PetrolFill1").With<BoxCollider>().With<FuelRefilling>();
        Make("GarageZone", x: -30, z: -30).Tagged("Garage").With<BoxCollider>();
        Make("Hurdle", x: 10, z: 10).Tagged("hurdle").With<BoxCollider>();
        Make("TrafficCar", x: -10, z: 10).Tagged("TrafficCar").With<BoxCollider>();
        Make("GameOverZone", z: -100).Tagged("gameover").With<BoxCollider>();
        // Two objects are named Camera, this one and the station's. A lookup by name returns this
        // active one before the hidden one at the station.
        Make("WashParticles", Make("Camera", Make("CarWashFinal", x: -40, z: -40)));

        // The text object is Timer and its parent is timer; the names differ only in case.
        Text("Timer", Make("timer", y: -1.98f));
        Text("PointsText");
        // Another Filling hangs under PassengersMood, so a script needing one of them has to go
        // through its parent.
        Make("Filling", Make("FuelBar")).With<tk2dClippedSprite>().With<FuelBlink>();
        Shrunk("LowFuel");
        Text("RecievedAmount", Shrunk("CashRecieved"));
        Shrunk("OutOfCash");
        Shrunk("AlreadyFull");
        var refill = Shrunk("PetrolRefillScreen");
        Button("FillButton", refill, game, "FillFuel");
        Button("NoFillButton", refill, game, "NoFuel");

        var controls = Make("ControllerButtons");
        // Of these five RectTransform controls, only Gas gets an RCC_UIController, added by
        // finding it again under its parent.
        foreach (var name in new[] { "Gas", "Handbrake", "Right", "Left", "Gear" }) Rect(name, controls);
        controls.transform.Find("Gas").gameObject.AddComponent<RCC_UIController>();
        Make("Brake", controls).With<RCC_UIController>();
        var canvas = Make("RCCCanvas");
        Rect("SteeringWheel", canvas);
        Rect("ChangeCameraButton", canvas);
        Rect("LightButtons", Make("Dashboard"));
        // Only the tk2dSprite is kept; its Collection lists the two control-scheme sprite names.
        var change = Button("ChangeControllesButton", null, cam, "ChangeControlles").AddComponent<tk2dSprite>();
        change.Collection.spriteNames = new[] { "SteerBt", "RightLeftBt" };

        // pause_button, at y 1.95, also parents the mood bar, the horn button and six hidden story
        // panels.
        var pause = Button("pause_button", null, cam, "pause_game", 1.95f);
        Make("Filling", Make("PassengersMood", pause)).With<tk2dClippedSprite>();
        Button("HornBt1", pause, cam, "Horn");
        foreach (var story in new[] { "Story1-1", "Story3-1", "Story4-2", "Story6-1", "Story7-1", "Story10-3" }) Hidden(story, pause);
        // The pause, game over, out-of-fuel, level complete and game complete screens sit at y 15,
        // and the ride and garage screens at y 4.
        var pauseScreen = Make("pause_screen", y: 15);
        Button("SteeringBt", pauseScreen, cam, "SteeringOn").With<tk2dSprite>();
        Button("RightLeftBt", pauseScreen, cam, "RightLeftOn").With<tk2dSprite>();
        Button("ResumeButton", pauseScreen, game, "resume_game");
        Button("MenuButton", pauseScreen, game, "goto_menu");

        var rides = Make("GiveRideScreen", y: 4);
        // Ten hidden ride panels, numbered from Ride0.
        for (var i = 0; i < 10; i++) Hidden("Ride" + i, rides);
        Button("AcceptButton", rides, game, "GiveRide");
        Button("CancelButton", rides, game, "CancelRide");
        var garage = Make("GarageScreen", y: 4);
        Button("GarageButton", garage, game, "GotoGarage");
        Button("CancelGarageButton", garage, game, "CancelGarage");

        var over = Make("game_over_screen_1", y: 15);
        // Continue messages tk2dcam, while Replay and the other flow buttons message play.
        Button("ContinueButton", over, cam, "ShowRewardedAd");
        Button("ReplayButton", over, game, "replay_game");
        hud.errorImg = Hidden("ErrorImage", over);
        // The out-of-fuel screen offers only a retry, which sends the same replay_game message as
        // Replay.
        Button("RetryButton", Make("OutOfFuelScreen", y: 15), game, "replay_game");
        var complete = Make("level_complete_screen", y: 15);
        Button("NextLevelButton", complete, game, "next_level");
        Button("CompleteMenuButton", complete, game, "goto_menu");
        Button("FinishedButton", Make("game_complete_screen", y: 15), game, "game_finished");
        Button("StartLevelButton", Make("level_task_screen"), game, "start_level");

        Hidden("Loading", cam);
        Make("SwipeTutorial", cam);
        hud.arm = Make("Arm", cam);
        var decoration = Make("DecorationButtons", cam);
        // Each colour button sends the name of a flower child: RedButton sends RedFlowers to
        // tk2dcam, matching the RedFlowers objects that Limo creates.
        foreach (var colour in new[] { "Red", "White", "Pink", "Purple" }) Button(colour + "Button", decoration, cam, colour + "Flowers");
        // ok is hidden after creation; it sends OkButton to play once shown.
        Button("ok", decoration, game, "OkButton").SetActive(false);

        // Each sound is a root with an AudioSource and no field pointing at it.
        foreach (var sound in new[] { "RideSound", "CarHornSound", "HornSound", "CashSound", "PetrolSound" }) Sound(sound);
    }
}
