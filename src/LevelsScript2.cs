/*
 * Shows one level panel at a time from Levels, stepped with the Left and Right buttons, starting
 * on the panel for the saved "levelConditions". rightCounter is the zero-based index of the
 * visible panel. The tk2dButton on Left or Right is disabled at index 0 or 7, and
 * btnLCheck/btnRCheck mirror that so the handlers also refuse to move. btnLevel shows an
 * interstitial, saves the level and starts loading "playscreen" asynchronously.
 */
using UnityEngine;
using System.Collections;

public class LevelsScript2 : MonoBehaviour {

	private static int Level=1,levelConditions=1;
	private float x_;
	public GameObject loadingMenu;
	public GameObject[] locks;
	public GameObject[] Levels;
	bool btnPress;
	bool btnLCheck;
	bool btnRCheck;
	int rightCounter;
	/// <summary>
	/// Use this for initialization 
	/// </summary>
	void Start ()
	{
		AudioListener.pause=false;
		if(PlayerPrefs.GetInt("Level")==0){
			PlayerPrefs.SetInt("Level",1);
		}
		if(PlayerPrefs.GetInt("levelConditions")==0){
			PlayerPrefs.SetInt("levelConditions",1);
		}

		// A saved value of 3 gives rightCounter 2, which shows Levels[2] and hides Levels[1].
		if (PlayerPrefs.GetInt("levelConditions")>=1 && PlayerPrefs.GetInt("levelConditions")<=8) {
			rightCounter = PlayerPrefs.GetInt("levelConditions")-1;
			print ("first"+rightCounter);
			Levels[rightCounter].SetActive (true);
			if(PlayerPrefs.GetInt("levelConditions")>1){
				Levels[rightCounter-1].SetActive (false);
			}
			if (PlayerPrefs.GetInt("levelConditions")==8) {
				GameObject.Find("Right").GetComponent<tk2dButton>().enabled=false;
				btnRCheck=true;
				print ("third");
			} else if (PlayerPrefs.GetInt("levelConditions")==1) {
				GameObject.Find ("Left").GetComponent<tk2dButton>().enabled=false;
				btnLCheck=true;
				print ("sec");
			}
		}
		btnPress = false;
		Level = 1;
		print (PlayerPrefs.GetInt("Level"));
		// locks is zero-based, so with level N unlocked locks[0] through locks[N-1] are hidden.
		for (int a = 0; a<PlayerPrefs.GetInt("Level"); a++) {
			locks[a].SetActive (false);
		}
	}

	void Update ()
	{	
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel("menu");
		}		
	}

	void btnLevel (int num)
	{
		if (btnPress == false && num<=PlayerPrefs.GetInt("Level") ) {
			TsAdsManager.ShowAdmobInterstitial();
			PlayerPrefs.SetInt("levelConditions",num);
			loadingMenu.SetActive(true);
			btnPress = true;
			Application.LoadLevelAsync("playscreen");
		}
	}
	
	/// <summary>
	/// Widens the "Filling" sprite's clip rect by 0.002 every 0.01 seconds for 500 steps, adding
	/// 1.0 to x_ over at least five seconds, since each wait ends on a frame.
	/// </summary>
	IEnumerator BAR_ ()
	{
		float time = 0.01f;
		float val = 0.002f;
		for(int i=0; i<500; ++i)
		{
			x_ = x_ + val;
			yield return new WaitForSeconds(time);
			GameObject.Find("Filling").GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0,0,x_,1);
		}
	}

	private void leftBtnFunc ()
	{
		if (rightCounter > 0 && btnLCheck==false) {
			rightCounter--;
			Levels [rightCounter].SetActive (true);
			Levels [rightCounter + 1].SetActive (false);
			// Reaching the first panel disables Left, and any step back re-enables Right.
			if (rightCounter == 0) {
				GameObject.Find ("Left").GetComponent<tk2dButton>().enabled=false;
				btnLCheck=true;
			}
			if (rightCounter<7) {
				GameObject.Find("Right").GetComponent<tk2dButton>().enabled=true;
				btnRCheck=false;
			}
		}
	}

	private void rightBtnFunc ()
	{
		if (rightCounter < 8 && btnRCheck==false) {
			rightCounter++;
			Levels [rightCounter].SetActive (true);
			Levels [rightCounter - 1].SetActive (false);
			// Reaching the last panel disables Right, and any step forward re-enables Left.
			if (rightCounter == 7) {
				GameObject.Find ("Right").GetComponent<tk2dButton>().enabled=false;
				btnRCheck=true;
			}
			if (rightCounter>0) {
				GameObject.Find("Left").GetComponent<tk2dButton>().enabled=true;
				btnLCheck=false;
			}
		}
	}
}
