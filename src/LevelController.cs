/*
 * Drives a level-select screen. Start seeds progress in PlayerPrefs, hides the locks of unlocked
 * levels and slides mainObj to one of two pages held in pos. OnButtonClick records a pending
 * choice in playIt and highlights it. PlayButton saves that choice as "levelConditions", loads
 * "playscreen" asynchronously and schedules an ad. Setting btnPress once loading starts blocks
 * further clicks, Escape and GotoMenu.
 */
using UnityEngine;

public class LevelController : MonoBehaviour
{
	public GameObject[] levelsButton;
	public GameObject[] levelsLock;
	public GameObject[] levelsHighliter;
	public GameObject mainObj;
	public GameObject loadingMenu;
	public GameObject filling;
	public GameObject selectBt;
	public Vector3[] pos;
	/// <summary>
	/// Holds -1 until OnButtonClick stores a chosen level number.
	/// </summary>
	int playIt = -1;
	bool btnPress;
	bool isOk;
	public AsyncOperation bar;
	int counter;
	// Use this for initialization
	void Start ()
	{
		if (GameManager.Instance.firstTime) {
			TsAdsManager.InitializeAdmobInterstitial ();
		}

		AudioListener.pause = false;
		Time.timeScale = 1;

		// A missing key reads as 0, so a first run starts with level 1 unlocked.
		if (PlayerPrefs.GetInt ("Level") == 0) {
			PlayerPrefs.SetInt ("Level", 1);
		}
		if (PlayerPrefs.GetInt ("levelConditions") == 0) {
			PlayerPrefs.SetInt ("levelConditions", 1);
		}
		// Levels 1-5 open on page 0 and later levels on page 1; a saved value of 7 gives counter 1
		// and a slide to pos[1].x.
		if (PlayerPrefs.GetInt ("levelConditions") < 6) {
			counter = 0;
		} else if (PlayerPrefs.GetInt ("levelConditions") >= 6) {
			counter = 1;
		}       
		iTween.MoveTo(mainObj,iTween.Hash("x",pos[counter].x,"time",0.2f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.linear));
		btnPress = false;
		playIt = -1;
		selectBt.SetActive (false);
		// Hides one lock per unlocked level, so levelsLock needs at least "Level" entries.
		for (int a=0; a<PlayerPrefs.GetInt ("Level"); a++) {
			levelsLock [a].SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (Input.GetKey (KeyCode.Escape) && btnPress == false) {
			Application.LoadLevel ("menu");
			
		}
	}

	public void OnButtonClick (int num)
	{
		if (num <= PlayerPrefs.GetInt ("Level") && btnPress == false) {
			playIt = num;
			selectBt.SetActive (true);
			// Only unlocked highlighters are touched; clicking level 3 turns on levelsHighliter[2]
			// and turns off the rest.
			for (int a =0; a< PlayerPrefs.GetInt ("Level"); a++) {
				if (num - 1 == a) {
					levelsHighliter [a].SetActive (true);
				} else {
					levelsHighliter [a].SetActive (false);
				}
			}
		}
	}

	void NextButton ()
	{
		// Wraps between the two pages, so page 1 goes to 0.
		counter++;
		if (counter > 1) {
			counter = 0;
		}
		iTween.MoveTo(mainObj,iTween.Hash("x",pos[counter].x,"time",0.2f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.linear));
	}

	void BackButton ()
	{
		counter--;
		if (counter < 0) {
			counter = 1;
		}
		iTween.MoveTo(mainObj,iTween.Hash("x",pos[counter].x,"time",0.2f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.linear));
	}

	public  void PlayButton ()
	{
		if (playIt <= PlayerPrefs.GetInt ("Level") && btnPress == false) {
			// The play scene reads the chosen level from this key.
			PlayerPrefs.SetInt ("levelConditions", playIt);
			loadingMenu.SetActive (true);
			btnPress = true;
			bar = Application.LoadLevelAsync ("playscreen");
			GameObject.Find ("Main").transform.Find ("Depth").gameObject.SetActive (false);
			// The ad is requested 1.1 seconds after the async load starts.
			Invoke("ShowAd",1.1f);
		}
	}
	private void ShowAd(){
		TsAdsManager.ShowAdmobInterstitial ();
	}
	public void GotoMenu(){
		if (btnPress == false) {
			Application.LoadLevel("menu");
		}
	}

}
