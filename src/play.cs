/*
 * Runs one play session of a driving scene. Start puts the chosen car at one of two start spots,
 * ties the map icon and camera to it, and after six seconds CheckForRide slides in a randomly
 * chosen ride offer. GiveRide places the parking point and its passengers for that offer, and
 * PassengersPickPos and PassengersDropPos aim the passengers at their targets. LevelComplete,
 * GameOver and OutOfFuel hide the controls and slide in a screen whose completion shows an ad and
 * then freezes time through stuck. State is shared through the static playScript, the
 * GameManager.Instance flags and PlayerPrefs keys such as "Points", "Level" and "levelConditions",
 * and most UI objects are found by name on every call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

/// <summary>
/// Scene controller that buttons and other components reach through the static playScript, or by
/// calling methods on this object such as ShowControlles and chartAdd from iTween oncomplete
/// callbacks.
/// </summary>
public class play : MonoBehaviour
{
    /// <summary>
    /// Its RCC_Camera component is given the player car in Start and in AssignMapIcons, and
    /// OkButton activates this object.
    /// </summary>
    public GameObject m_camera;
    /// <summary>
    /// Indexed by the PlayerPrefs "CurrentCar" value minus one, so a stored 1 selects cars[0] and a
    /// stored 6 selects cars[5].
    /// </summary>
    public GameObject[] cars = new GameObject[6];

    /// <summary>
    /// Set once in Start from cars. AssignMapIcons can point the map and camera at another object
    /// without changing this field.
    /// </summary>
    public GameObject mainPlayer;

    /// <summary>
    /// Start and AssignMapIcons give the player to its KGFMapSystem through SetTarget, and
    /// HideControlles and ShowControlles deactivate and reactivate this object.
    /// </summary>
    public GameObject map; // player is set as child of map icon
    // Animations
    public GameObject pickAnim1;
    public GameObject dropAnim1;
    /// <summary>
    /// FillFuel enables its "Camera" child and plays the "Filling" clip on "PAnim/pump", and
    /// FalsePetrolAnim undoes both nine seconds later.
    /// </summary>
    public GameObject petrolAnim;

    // Bools
    public bool levelStarted;
    public bool picked;
    public bool fill1, fill2;

    // Pick drop positions
    public Vector3[] startPos;
    /// <summary>
    /// GiveRide reads indexes 0 to 3 of this array and of pickRot, so each needs at least four
    /// entries.
    /// </summary>
    public Vector3[] pickPos;
    /// <summary>
    /// Only the y component of each stored quaternion is read, and it is passed to Quaternion.Euler
    /// as a yaw in degrees.
    /// </summary>
    public Quaternion[] pickRot;
    public Vector3[] dropPos;
    public Quaternion[] dropRot;
    public GameObject[] story;

    /// <summary>
    /// Reparented under the player car so that the map marker follows it.
    /// </summary>
    public GameObject playerIcon;
    /// <summary>
    /// AssignMapIcons reparents it under the destination, and GiveRide makes it visible on the map.
    /// </summary>
    public GameObject destIcon2;
    /// <summary>
    /// Holds the passenger children P1 to P4, G1 and G2 that GiveRide switches on, the chasers G11,
    /// G22 and P11 to P44, and the targets Target1, Target2, T1 and T2.
    /// </summary>
    public GameObject parkingPoint;
    public GameObject point;
    public GameObject[] levels_hurdles = new GameObject[8];

    public int int_Counter;
    public float fuelCheck;
    /// <summary>
    /// rp is the start spot, 0 or 1. rr is the ride offer, 0 to 9, and also the index of the
    /// GiveRideScreen child that shows it.
    /// </summary>
    public int rp, rr;
    /// <summary>
    /// Its Image alpha is raised by fadeOut and lowered by fadeIn.
    /// </summary>
    public GameObject fadeImg;
    /// <summary>
    /// Alpha counters for the fade. This one climbs from 0 and the next falls from 1, and fadeIn
    /// puts both back at the end.
    /// </summary>
    private float tranparancy=0f;
    private float tranparancy1=1f;

    /// <summary>
    /// Set true only by goto_menu. Once set, resume_game, replay_game, next_level and goto_menu
    /// itself do nothing until Start clears it in a fresh scene.
    /// </summary>
    private bool pressing;

    // Singleton
    public static play playScript;


    #region UnityFunctions
    //---------------------------Unity functions---------------------//

    void Awake()
    {
        // Assigned in Awake rather than Start so that other components' Start methods can already
        // use it.
        playScript = this;
    }

    void Start()
    {
        // Prepares the interstitial and hides the Admob ad while driving. The interstitial is
        // shown later by ShowAd.
        TsAdsManager.InitializeAdmobInterstitial();
        TsAdsManager.HideAdmob();
		GameManager.Instance.firstTime = true;
        // Resets the frozen time, paused audio and end-state flags that stuck, LevelComplete,
        // GameOver, OutOfFuel and the pause flow leave behind, so the scene begins running.
        Time.timeScale=1;
        AudioListener.pause=false;
        GameManager.Instance.pause=false;
        GameManager.Instance.gameOver=false;
        GameManager.Instance.levelComplete=false;
        // fuelCheck and int_Counter start from 1350 and 0 on every scene load.
        fuelCheck=1350;
        int_Counter=0;
        levelStarted=false;
        picked=false;
        pressing=false;		        
        GameObject.Find("BgSound").GetComponent<AudioSource>().volume=0.1f;        
        // level conditions
        int i=PlayerPrefs.GetInt("levelConditions");
        print("You are playing level No"+i);
       
               
        mainPlayer=cars[PlayerPrefs.GetInt("CurrentCar")-1];
        // The integer overload of Random.Range excludes its maximum, so rp is 0 or 1. Spot 0 faces
        // yaw 0 and spot 1 faces yaw -46.
        rp=UnityEngine.Random.Range(0,2);
        mainPlayer.transform.position=startPos[rp];
        if(rp==0){
            mainPlayer.transform.rotation=Quaternion.Euler(0,0,0);
        }
        else{
            mainPlayer.transform.rotation=Quaternion.Euler(0,-46,0);
        }
        mainPlayer.GetComponent<RCC_CarControllerV3>().canControl=true;        // player movements enable setting
        // Parents the icon to the car and zeroes its local pose so the marker sits on and turns
        // with the car.
        playerIcon.transform.parent=mainPlayer.transform;        // setting map icons to follow the player and its destinations
        playerIcon.transform.localPosition=Vector3.zero;        // setting map icons to follow the player and its destinations
        playerIcon.transform.localRotation=Quaternion.Euler(0,0,0);        // setting map icons to follow the player and its destinations
        map.GetComponent<KGFMapSystem>().SetTarget(mainPlayer);        // setting map icons to follow the player and its destinations
        m_camera.GetComponent<RCC_Camera>().SetPlayerCar(mainPlayer);
        // Shows the stored points balance. FillFuel updates the same text when it spends points.
        GameObject.Find("PointsText").GetComponent<tk2dTextMesh>().text=PlayerPrefs.GetInt("Points").ToString();
		// The first ride offer appears six seconds after the scene starts.
		Invoke("CheckForRide",6f);
        ShowControlles();
    }
	/// <summary>
	/// Hides the offer child currently at index rr, then, while no ride has been accepted, draws a
	/// new rr from 0 to 9 and shows that child. A draw equal to GameManager.Instance.previousRide
	/// makes the method call itself to draw again. For example, with previousRide 3, a draw of 3
	/// recurses and a following draw of 7 shows child 7 and stores 7. GiveRideScreen needs at least
	/// ten children.
	/// </summary>
	private void CheckForRide(){
		GameObject.Find("GiveRideScreen").transform.GetChild(rr).gameObject.SetActive(false);

		if(!levelStarted){
		rr=UnityEngine.Random.Range(0,10);
		// Check for the previous Ride and removing the duplicate
		if(rr==GameManager.Instance.previousRide)
		{
			// The recursive call first hides child rr, which is the duplicate that was never
			// shown, and then draws again.
			CheckForRide();
		}
		else{
		GameManager.Instance.previousRide=rr;
		GameObject.Find("GiveRideScreen").transform.GetChild(rr).gameObject.SetActive(true);
		// Slides the offer panel to local y 2.2 over 1.2 seconds. GiveRide, CancelRide and
		// HideControlles move it back to y 4.
		iTween.MoveTo(GameObject.Find("GiveRideScreen"), iTween.Hash("y", 2.2f, "time", 1.2f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		GameObject.Find("RideSound").GetComponent<AudioSource>().Play();
		}
		}
	}

    /// <summary>
    /// Accepts the current offer. The parking point goes to pickPos[rr % 4] in effect: rides 0, 4
    /// and 8 use spot 0, rides 1, 5 and 9 use spot 1, rides 2 and 6 use spot 2, and rides 3 and 7
    /// use spot 3. Each ride also switches on its own passenger children, for example ride 4
    /// enables G1 and P3.
    /// </summary>
    private void GiveRide()
    {
        iTween.MoveTo(GameObject.Find("GiveRideScreen"), iTween.Hash("y", 4f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        
        // Default placement at spot 0. Every branch below sets its spot again, and this placement
        // is what remains if rr falls outside 0 to 9.
        parkingPoint.transform.position=pickPos[0];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[0].y,0);
        if(rr==0){
        parkingPoint.transform.Find("P1").gameObject.SetActive(true);
        parkingPoint.transform.position=pickPos[0];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[0].y,0);
        }
        else if(rr==1){
            parkingPoint.transform.position=pickPos[1];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[1].y,0);
        parkingPoint.transform.Find("P2").gameObject.SetActive(true);
        }
        else if(rr==2){
            parkingPoint.transform.position=pickPos[2];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[2].y,0);
        parkingPoint.transform.Find("P4").gameObject.SetActive(true);
        }
        else if(rr==3){
            parkingPoint.transform.position=pickPos[3];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[3].y,0);
        parkingPoint.transform.Find("G2").gameObject.SetActive(true);
        }
         else if(rr==4){
             parkingPoint.transform.position=pickPos[0];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[0].y,0);
        parkingPoint.transform.Find("G1").gameObject.SetActive(true);
        parkingPoint.transform.Find("P3").gameObject.SetActive(true);
        }
        else if(rr==5){
             parkingPoint.transform.position=pickPos[1];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[1].y,0);
        parkingPoint.transform.Find("P1").gameObject.SetActive(true);
        }
         else if(rr==6){
            parkingPoint.transform.position=pickPos[2];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[2].y,0);
        parkingPoint.transform.Find("G1").gameObject.SetActive(true);
        }
        else if(rr==7){
            parkingPoint.transform.position=pickPos[3];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[3].y,0);
        parkingPoint.transform.Find("G2").gameObject.SetActive(true);
        parkingPoint.transform.Find("P2").gameObject.SetActive(true);
        }
         else if(rr==8){
            parkingPoint.transform.position=pickPos[0];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[0].y,0);
        parkingPoint.transform.Find("P4").gameObject.SetActive(true);
        }
        else if(rr==9){
            parkingPoint.transform.position=pickPos[1];
        parkingPoint.transform.rotation=Quaternion.Euler(0,pickRot[1].y,0);
        parkingPoint.transform.Find("P3").gameObject.SetActive(true);
        }
		// Passengers are aimed and placed before the parking point is activated.
		PassengersPickPos();
        parkingPoint.SetActive(true);        
        playScript.destIcon2.GetComponent<KGFMapIcon>().SetVisibility(true);     
        // Deactivating and then reactivating the map runs its components' OnDisable and OnEnable,
        // after the destination icon has been made visible.
        playScript.map.SetActive(false);
        playScript.map.SetActive(true);
        // With levelStarted true, later CheckForRide calls only hide the current offer and do not
        // draw a new one.
        levelStarted=true;
    }
    /// <summary>
    /// Declines the offer by sliding the panel away, and a new offer is drawn eight seconds later.
    /// </summary>
    private void CancelRide()
    {
        iTween.MoveTo(GameObject.Find("GiveRideScreen"), iTween.Hash("y", 4f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
		Invoke("CheckForRide",8f);
    }
	/// <summary>
	/// Public entry point that schedules the same eight-second re-offer.
	/// </summary>
	public void CallForRide(){
		Invoke("CheckForRide",8f);
	}
    private void GotoGarage()
    {
        Application.LoadLevel("vehicleselection");
    }
    private void CancelGarage()
    {
        // Slides the garage panel off to local y 4, the same off-screen height HideControlles
        // uses.
        iTween.MoveTo(GameObject.Find("GarageScreen"), iTween.Hash("y", 4f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
    }
    void Update()
    {
        // Forces landscape-left orientation every frame.
        Screen.orientation = ScreenOrientation.LandscapeLeft;
    }


    /// <summary>
    /// Puts the passengers in their pickup arrangement. G11 and G22 chase Target1, and P11 to P44
    /// chase Target2. All stand at local x 8.55, the G pair at z -0.66 and the P group at z 1.14.
    /// </summary>
    private void PassengersPickPos(){
        parkingPoint.transform.Find("G11").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("Target1").gameObject;
        parkingPoint.transform.Find("G22").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("Target1").gameObject;
        parkingPoint.transform.Find("P11").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("Target2").gameObject;
        parkingPoint.transform.Find("P22").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("Target2").gameObject;
        parkingPoint.transform.Find("P33").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("Target2").gameObject;
        parkingPoint.transform.Find("P44").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("Target2").gameObject;

        Vector3 vec=new Vector3(8.55f,0,1.14f);
        // A raw quaternion built only to carry -90 in its y field. quan.y is then passed to
        // Quaternion.Euler, giving each passenger a yaw of -90 degrees.
        Quaternion quan=new Quaternion(0,-90,0,0);
        parkingPoint.transform.Find("G11").transform.localPosition=new Vector3(8.55f,0f,-0.66f);
        parkingPoint.transform.Find("G11").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("G22").transform.localPosition=new Vector3(8.55f,0f,-0.66f);
        parkingPoint.transform.Find("G22").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("P11").transform.localPosition=vec;
        parkingPoint.transform.Find("P11").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("P22").transform.localPosition=vec;
        parkingPoint.transform.Find("P22").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("P33").transform.localPosition=vec;
        parkingPoint.transform.Find("P33").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("P44").transform.localPosition=vec;
        parkingPoint.transform.Find("P44").transform.localRotation=Quaternion.Euler(0,quan.y,0);
    }



    /// <summary>
    /// Drop arrangement matching PassengersPickPos. The same six chasers are retargeted to T1 and
    /// T2 and moved to local x 2.73 with yaw +90, with the G pair at z -0.92 and the P group at z
    /// 0.88.
    /// </summary>
    public void PassengersDropPos(){
        parkingPoint.transform.Find("G11").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("T1").gameObject;
        parkingPoint.transform.Find("G22").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("T1").gameObject;
        parkingPoint.transform.Find("P11").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("T2").gameObject;
        parkingPoint.transform.Find("P22").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("T2").gameObject;
        parkingPoint.transform.Find("P33").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("T2").gameObject;
        parkingPoint.transform.Find("P44").GetComponent<ChaseTarget>().target=parkingPoint.transform.Find("T2").gameObject;
        Vector3 vec=new Vector3(2.73f,0,0.88f);
        Quaternion quan=new Quaternion(0,90,0,0);
        parkingPoint.transform.Find("G11").transform.localPosition=new Vector3(2.73f,0,-0.92f);
        parkingPoint.transform.Find("G11").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("G22").transform.localPosition=new Vector3(2.73f,0,-0.92f);
        parkingPoint.transform.Find("G22").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("P11").transform.localPosition=vec;
        parkingPoint.transform.Find("P11").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("P22").transform.localPosition=vec;
        parkingPoint.transform.Find("P22").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("P33").transform.localPosition=vec;
        parkingPoint.transform.Find("P33").transform.localRotation=Quaternion.Euler(0,quan.y,0);
        parkingPoint.transform.Find("P44").transform.localPosition=vec;
        parkingPoint.transform.Find("P44").transform.localRotation=Quaternion.Euler(0,quan.y,0);
    }
	
    //---------------------------------Unity functions Done---------------------//
	
	#endregion

    #region GameFunctions

    void KinematicTrue(){
       // Stops physics from moving the car. resume_game, OkButton, FillFuel, NoFuel and
       // FalsePetrolAnim set isKinematic back to false.
       mainPlayer.GetComponent<Rigidbody>().isKinematic=true;
    }
    /// <summary>
    /// Reparents both map icons with zeroed local pose, so the player marker rides on player and
    /// the destination marker on dest. It then retargets the map and camera to player.
    /// </summary>
    public void AssignMapIcons(GameObject player,GameObject dest){
        playerIcon.transform.parent=player.transform;        // setting map icons to follow the player and its destinations
        playerIcon.transform.localPosition=Vector3.zero;
        playerIcon.transform.localRotation=Quaternion.Euler(0,0,0);
        destIcon2.transform.parent=dest.transform;        // setting map icons to follow the player and its destinations
        destIcon2.transform.localPosition=Vector3.zero;
        destIcon2.transform.localRotation=Quaternion.Euler(0,0,0);
        
        map.GetComponent<KGFMapSystem>().SetTarget(player);        // setting map icons to follow the player and its destinations
        m_camera.GetComponent<RCC_Camera>().SetPlayerCar(player);
    }

    /// <summary>
    /// Hides the controls at once and runs LevelComplete five seconds later. LevelComplete checks
    /// the gameOver and pause flags only when it runs, so an earlier game over within those five
    /// seconds stops it.
    /// </summary>
    public void CallLevelComplete(){
        HideControlles();
        Invoke("LevelComplete",5f);
    }

    /// <summary>
    /// Does nothing once pressing is set. Otherwise it slides the pause screen up to local y 15,
    /// calls ShowControlles when the slide finishes, resumes time, audio and physics, and, if no
    /// ride has been accepted, draws an offer immediately.
    /// </summary>
    private void resume_game(){
         if(!pressing)
        {iTween.MoveTo(GameObject.Find("pause_screen"), iTween.Hash("y", 15f, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutBack,"oncomplete","ShowControlles","oncompletetarget",gameObject));
        GameManager.Instance.pause=false;
        Time.timeScale=1;
        AudioListener.pause=false;
        // __________________________________ player controls
        mainPlayer.GetComponent<Rigidbody>().isKinematic=false;
        if(!levelStarted){
			CheckForRide();
		}}
	
    }
    /// <summary>
    /// Hides the controls by scaling them to zero rather than deactivating them. GameObject.Find
    /// only returns active objects, so ShowControlles can still find them later.
    /// </summary>
    public void HideControlles()
    {
        GameObject.Find("ControllerButtons").transform.Find("Gas").GetComponent<RectTransform>().localScale=Vector3.zero;
        GameObject.Find("ControllerButtons").transform.Find("Handbrake").GetComponent<RectTransform>().localScale=Vector3.zero;
        GameObject.Find("ControllerButtons").transform.Find("Right").GetComponent<RectTransform>().localScale=Vector3.zero;
        GameObject.Find("ControllerButtons").transform.Find("Left").GetComponent<RectTransform>().localScale=Vector3.zero;
        GameObject.Find("RCCCanvas").transform.Find("SteeringWheel").GetComponent<RectTransform>().localScale=Vector3.zero;
        GameObject.Find("ControllerButtons").transform.Find("Gear").GetComponent<RectTransform>().localScale=Vector3.zero;
        GameObject.Find("Dashboard").transform.Find("LightButtons").GetComponent<RectTransform>().localScale=Vector3.zero;
        GameObject.Find("RCCCanvas").transform.Find("ChangeCameraButton").GetComponent<RectTransform>().localScale=Vector3.zero;		
        // Clears the gas and brake input and pressed state so the car does not keep a held input
        // after its buttons vanish. The brake is cleared here even though it is not rescaled.
        GameObject.Find("ControllerButtons").transform.Find("Gas").GetComponent<RCC_UIController>().pressing=false;
        GameObject.Find("ControllerButtons").transform.Find("Gas").GetComponent<RCC_UIController>().input=0;
        GameObject.Find("ControllerButtons").transform.Find("Brake").GetComponent<RCC_UIController>().pressing=false;
        GameObject.Find("ControllerButtons").transform.Find("Brake").GetComponent<RCC_UIController>().input=0;

        // Moves the timer and pause button to local y 15 and the ride and garage panels to y 4,
        // which are the off-screen positions used throughout. The popups are then scaled to zero.
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", 15f, "time", 0.1f, "islocal", true,"delay",0f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 15f, "time", 0.1f, "islocal", true,"delay",0f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(GameObject.Find("GiveRideScreen"), iTween.Hash("y", 4f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(GameObject.Find("GarageScreen"), iTween.Hash("y", 4f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(GameObject.Find("CashRecieved"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.02f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(GameObject.Find("LowFuel"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.02f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(GameObject.Find("CashRecieved"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.02f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(GameObject.Find("OutOfCash"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.02f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(GameObject.Find("AlreadyFull"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.02f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(GameObject.Find("PetrolRefillScreen"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.02f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));

        // The map stays inactive until ShowControlles reactivates it.
        map.SetActive(false);
    }
    /// <summary>
    /// Restores the controls hidden by HideControlles. The Left and Right buttons are restored only
    /// when the RCC steering wheel setting is off, and the SteeringWheel only when it is on.
    /// </summary>
    public void ShowControlles()
    {
        GameObject.Find("ControllerButtons").transform.Find("Gas").GetComponent<RectTransform>().localScale=Vector3.one;
        GameObject.Find("ControllerButtons").transform.Find("Handbrake").GetComponent<RectTransform>().localScale=Vector3.one;
        GameObject.Find("RCCCanvas").transform.Find("ChangeCameraButton").GetComponent<RectTransform>().localScale=Vector3.one;
        GameObject.Find("ControllerButtons").transform.Find("Gear").GetComponent<RectTransform>().localScale=Vector3.one;
        GameObject.Find("Dashboard").transform.Find("LightButtons").GetComponent<RectTransform>().localScale=Vector3.one;

        if(!RCC_Settings.instance.useSteeringWheelForSteering)
        {
            GameObject.Find("ControllerButtons").transform.Find("Right").GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject.Find("ControllerButtons").transform.Find("Left").GetComponent<RectTransform>().localScale=Vector3.one;
            // On the pause screen, the unused steering option is drawn at alpha 130 and the active
            // one at 255.
            GameObject.Find("pause_screen").transform.Find("SteeringBt").GetComponent<tk2dSprite>().color=new Color32(255,255,255,130);
            GameObject.Find("pause_screen").transform.Find("RightLeftBt").GetComponent<tk2dSprite>().color=new Color32(255,255,255,255);
        }
        else if(RCC_Settings.instance.useSteeringWheelForSteering)
        {
            GameObject.Find("RCCCanvas").transform.Find("SteeringWheel").GetComponent<RectTransform>().localScale=Vector3.one;
            GameObject.Find("pause_screen").transform.Find("SteeringBt").GetComponent<tk2dSprite>().color=new Color32(255,255,255,255);
            GameObject.Find("pause_screen").transform.Find("RightLeftBt").GetComponent<tk2dSprite>().color=new Color32(255,255,255,130);
        }

        AudioListener.pause=false;
        map.SetActive(true);

        // Brings the timer to local y -1.98 and the pause button to y 1.95, their on-screen
        // positions.
        iTween.MoveTo(GameObject.Find("timer"), iTween.Hash("y", -1.98f, "time", 0.1f, "islocal", true,"delay",0f, "easetype", iTween.EaseType.easeOutBack));
        iTween.MoveTo(GameObject.Find("pause_button"), iTween.Hash("y", 1.95f, "time", 0.1f, "islocal", true,"delay",0f, "easetype", iTween.EaseType.easeOutBack));
        GameObject.Find("pause_button").GetComponent<tk2dButton>().enabled=true;
    }

    /// <summary>
    /// Runs only if the session has neither ended nor been paused. The next level is unlocked only
    /// when the level just played equals the highest unlocked "Level" and that value is below 10.
    /// For example, Level 4 while playing 4 becomes 5, replaying level 2 leaves 4, and Level 10
    /// stays 10.
    /// </summary>
    public void LevelComplete(){
        if(!GameManager.Instance.gameOver && !GameManager.Instance.pause){
        GameManager.Instance.levelComplete=true;
        AudioListener.pause=true;
        HideControlles();
        int level = PlayerPrefs.GetInt("Level");
            if(level == PlayerPrefs.GetInt("levelConditions")){
              if(level<10)
                {
              level+=1;
            PlayerPrefs.SetInt("Level", level);
            print("level updated to "+level);
                }
            }
            // Level 10 gets the game-complete screen and other levels get the level-complete
            // screen. Both slide in after a 0.5 second delay and then call chartAdd.
            if (PlayerPrefs.GetInt("levelConditions")==10){
                iTween.MoveTo(GameObject.Find("game_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack,"oncomplete","chartAdd","oncompletetarget",gameObject));
            }
            else{
            iTween.MoveTo(GameObject.Find("level_complete_screen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack,"oncomplete","chartAdd","oncompletetarget",gameObject));
            }
        }
    }
    /// <summary>
    /// Ignored while paused or after level completion. Otherwise it marks the game over, and its
    /// screen calls unityAdd once it has slid in.
    /// </summary>
    public void GameOver(){
        if(!GameManager.Instance.pause && !GameManager.Instance.levelComplete){
        GameManager.Instance.gameOver=true;
        HideControlles();
        AudioListener.pause=true;
        iTween.MoveTo(GameObject.Find("game_over_screen_1"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutBack,"oncomplete","unityAdd","oncompletetarget",gameObject));
        }
    }
    /// <summary>
    /// Same guard and end state as GameOver, but with the out-of-fuel screen and a chartAdd
    /// callback.
    /// </summary>
    public void OutOfFuel(){
        if(!GameManager.Instance.pause && !GameManager.Instance.levelComplete){
        GameManager.Instance.gameOver=true;
        HideControlles();
        AudioListener.pause=true;
        iTween.MoveTo(GameObject.Find("OutOfFuelScreen"), iTween.Hash("y", 0f, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutBack,"oncomplete","chartAdd","oncompletetarget",gameObject));
        }
    }
    /// <summary>
    /// Hides the controls again, shows the Chartboost ad and freezes the game 0.1 seconds later
    /// through stuck.
    /// </summary>
    void chartAdd(){
        HideControlles();
        TsAdsManager.ShowChartboost();
        Invoke("stuck", 0.1f);
    }
    void unityAdd(){
         HideControlles();
        TsAdsManager.ShowUnityAd();
        Invoke("stuck", 0.1f);
    }
    /// <summary>
    /// Sets timeScale to 0, which also stops scaled Invoke timers and iTween motion. goto_menu,
    /// replay_game and next_level set timeScale back to 1 before leaving.
    /// </summary>
    void stuck(){
        print("IN Stuck");
        Time.timeScale = 0f;
        AudioListener.pause=true;
    }
	
	/// <summary>
	/// Locks out the other menu buttons through pressing and shows the Loading object. timeScale
	/// must be 1 here, because the scaled Invoke of ShowAd would never fire while time is frozen.
	/// </summary>
	private void goto_menu(){
        if(!pressing)
        {
			pressing=true;
			Time.timeScale=1;
			GameObject.Find("tk2dCamera").transform.Find("Loading").gameObject.SetActive(true);
            Invoke("ShowAd",1.6f);
        }
    }

    /// <summary>
    /// Shows the Admob banner and interstitial, then loads the "menu" scene.
    /// </summary>
    private void ShowAd(){
        TsAdsManager.VisibleAdmob();
        TsAdsManager.ShowAdmobInterstitial();
        Application.LoadLevel("menu");
    }
        
        /// <summary>
        /// Writes back the unchanged level number and reloads "playscreen", so the same level
        /// starts again through Start.
        /// </summary>
        private void replay_game() {
        if(!pressing)
        {
			Time.timeScale=1;
            int i=PlayerPrefs.GetInt("levelConditions");
            PlayerPrefs.SetInt("levelConditions", i);
            Application.LoadLevel("playscreen");	
			
		}
    }

    /// <summary>
    /// Dismisses the task screen, calls ShowControlles when it has gone and starts the background
    /// music. Setting levelStarted also stops CheckForRide from making new offers.
    /// </summary>
    private void start_level() {
        Time.timeScale=1;        
        AudioListener.pause=false;
        iTween.MoveTo(GameObject.Find("level_task_screen"), iTween.Hash("y", 15f, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.easeOutBack,"oncomplete","ShowControlles","oncompletetarget",gameObject));
        levelStarted=true;


        GameObject.Find("BgSound").GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Advances the chosen level by one, for example from 3 to 4, and goes to "levelselection". The
    /// VisibleAdmob call after LoadLevel still runs, because LoadLevel returns before this method
    /// ends.
    /// </summary>
    private void next_level() {
        if(!pressing)
        {
			Time.timeScale=1;
            int i=PlayerPrefs.GetInt("levelConditions");
            print("You was playing level"+i);
            PlayerPrefs.SetInt("levelConditions", i+1);  
				Application.LoadLevel("levelselection");
                TsAdsManager.VisibleAdmob();
			            
        }
    }

    private void game_finished() {
        Application.LoadLevel("menu");
    }

    /// <summary>
    /// Ends the intro view. It moves the decoration buttons to local y 15, switches from the car's
    /// camParent camera to m_camera, and restores controls and physics. For levels 1, 3, 4, 6, 7
    /// and 10 it also shows one story hint under the pause button, and other levels show none.
    /// </summary>
    private void OkButton(){
        levelStarted=true;
        GameObject.Find("tk2dCamera").transform.Find("DecorationButtons").transform.localPosition=new Vector3(2.72f,15f,3.5f);
        mainPlayer.transform.Find("camParent").gameObject.SetActive(false);
        m_camera.SetActive(true);
        ShowControlles();
        mainPlayer.GetComponent<Rigidbody>().isKinematic=false;
        GameObject.Find("tk2dCamera").transform.Find("SwipeTutorial").gameObject.SetActive(false);
        GameObject.Find("pause_button").GetComponent<tk2dButton>().enabled=true;
        if(PlayerPrefs.GetInt("levelConditions")==1){
            GameObject.Find("pause_button").transform.Find("Story1-1").gameObject.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("levelConditions")==3){
            GameObject.Find("pause_button").transform.Find("Story3-1").gameObject.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("levelConditions")==4){
            GameObject.Find("pause_button").transform.Find("Story4-2").gameObject.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("levelConditions")==6){
            GameObject.Find("pause_button").transform.Find("Story6-1").gameObject.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("levelConditions")==7){
            GameObject.Find("pause_button").transform.Find("Story7-1").gameObject.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("levelConditions")==10){
            GameObject.Find("pause_button").transform.Find("Story10-3").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Always closes the refill screen. With 20 or more points and a fuel clip height below 1, it
    /// charges 20 points and plays the pump animation, and FalsePetrolAnim refills the bar nine
    /// seconds later. For example, 35 points becomes 15. A height of exactly 1 shows AlreadyFull,
    /// and a height above 1 matches neither branch.
    /// </summary>
    public void FillFuel(){
        iTween.ScaleTo(GameObject.Find("PetrolRefillScreen"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        if(PlayerPrefs.GetInt("Points")>=20){
        if(GameObject.Find("FuelBar").transform.Find("Filling").GetComponent<tk2dClippedSprite>().ClipRect.height<1){
            PlayerPrefs.SetInt("Points",(PlayerPrefs.GetInt("Points")-20));
            GameObject.Find("PointsText").GetComponent<tk2dTextMesh>().text=PlayerPrefs.GetInt("Points").ToString();
            petrolAnim.transform.Find("Camera").gameObject.SetActive(true);
            petrolAnim.transform.Find("PAnim").Find("pump").GetComponent<Animation>().Play("Filling");
            // Controls and physics are not restored in this branch until FalsePetrolAnim runs.
            Invoke("FalsePetrolAnim",9f);
        }
        else if(GameObject.Find("FuelBar").transform.Find("Filling").GetComponent<tk2dClippedSprite>().ClipRect.height==1){
            

            iTween.ScaleTo(GameObject.Find("AlreadyFull"), iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
            playScript.ShowControlles();
            mainPlayer.GetComponent<Rigidbody>().isKinematic=false;
            Invoke("FalseAlreadyFull",4f);
        }
        }
        else if(PlayerPrefs.GetInt("Points")<20){
            
            iTween.ScaleTo(GameObject.Find("OutOfCash"), iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
            playScript.ShowControlles();
            mainPlayer.GetComponent<Rigidbody>().isKinematic=false;
            Invoke("FalseAlreadyFull",4f);
        }
    }

    /// <summary>
    /// Declines refuelling: controls and physics come back and the refill screen shrinks away.
    /// </summary>
    public void NoFuel(){
        playScript.ShowControlles();
        iTween.ScaleTo(GameObject.Find("PetrolRefillScreen"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        mainPlayer.GetComponent<Rigidbody>().isKinematic=false;
    }
    /// <summary>
    /// Ends the pump animation and sets the fuel clip rectangle to the full 0,0,1,1, so the bar
    /// reads full. It then returns control to the player and plays the petrol sound.
    /// </summary>
    private void FalsePetrolAnim(){
        petrolAnim.transform.Find("Camera").gameObject.SetActive(false);
            petrolAnim.transform.Find("PAnim").Find("pump").GetComponent<Animation>().Play("Idle");
        GameObject.Find("FuelBar").transform.Find("Filling").GetComponent<tk2dClippedSprite>().ClipRect=new Rect(0,0,1,1);
        playScript.ShowControlles();
        mainPlayer.GetComponent<Rigidbody>().isKinematic=false;
        GameObject.Find("PetrolSound").GetComponent<AudioSource>().Play();
    }
    private void FalseAlreadyFull(){
            iTween.ScaleTo(GameObject.Find("AlreadyFull"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
            iTween.ScaleTo(GameObject.Find("OutOfCash"), iTween.Hash("x", 0f,"y", 0f,"z", 0f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
    }

    // _____________________________________ fade outs and fade ins

    public void start_fading()
    {
        // Starts a fade to full alpha and back. The counters are only reset when fadeIn finishes,
        // so starting again mid-fade continues from the current values.
        StartCoroutine(this.fadeOut());
    }

    /// <summary>
    /// Each step waits 0.07 seconds, adds 0.1 to the alpha and starts a new copy of itself instead
    /// of looping. From 0 it takes about ten steps, and float rounding can add one more. At full
    /// alpha it holds for 0.3 seconds before fadeIn.
    /// </summary>
    public IEnumerator fadeOut()
    {
        fadeImg.SetActive(true);
        yield return new WaitForSeconds(0.07f);
        Color colr = fadeImg.GetComponent<Image>().color;
        tranparancy = tranparancy + 0.1f;
        colr.a = tranparancy;
        fadeImg.GetComponent<Image>().color = colr;
        if (fadeImg.GetComponent<Image>().color.a < 1f)
        {
            StartCoroutine(this.fadeOut());
        }
        else
        {
            yield return new WaitForSeconds(0.3f);
            StartCoroutine(this.fadeIn());
        }

    }

    /// <summary>
    /// Lowers the alpha by 0.1 every 0.15 seconds, starting from 1. When the alpha reaches zero or
    /// below, it sets GameManager.Instance.FadeProcess, resets both counters for the next fade and
    /// leaves the image transparent white and inactive.
    /// </summary>
    IEnumerator fadeIn()
    {
        yield return new WaitForSeconds(0.15f);
        Color colr = fadeImg.GetComponent<Image>().color;
        tranparancy1 = tranparancy1 - 0.1f;
        colr.a = tranparancy1;
        fadeImg.GetComponent<Image>().color = colr;
        if (fadeImg.GetComponent<Image>().color.a > 0f)
        {
            StartCoroutine(this.fadeIn());
        }
        else
        {
            GameManager.Instance.FadeProcess=true;
            tranparancy=0f;
            tranparancy1=1f;
            fadeImg.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
            fadeImg.SetActive(false);
        }
    }

    #endregion
}
