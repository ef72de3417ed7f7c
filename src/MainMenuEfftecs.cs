/*
 * Runs the main menu. Start restores time scale and audio and animates the logo, Play and RateUs
 * into place. Escape slides the quit dialog to y 0 and sets btnPress, which blocks the play,
 * store-link and rate buttons until btnNo clears it and moves the dialog back to y -15. btnYes
 * quits.
 */
using UnityEngine;

public class MainMenuEfftecs : MonoBehaviour {
	bool btnPress;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		AudioListener.pause=false;
		// Needs an object named "BgSound" with an AudioSource in the scene.
		GameObject.Find("BgSound").GetComponent<AudioSource>().volume=1;
		iTween.MoveTo (GameObject.Find ("logo"),iTween.Hash ("x",2.4f,"y",0.71f,"time",1.5f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.linear));
		// 1080 degrees is three full turns during the 1.5-second slide in.
		iTween.RotateTo (GameObject.Find ("logo"),iTween.Hash ("z",1080f,"time",1.5f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.linear));

		iTween.MoveTo (GameObject.Find ("Play"),iTween.Hash ("x",2.58f,"time",1.5f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.easeOutBounce));
		iTween.MoveTo (GameObject.Find ("RateUs"),iTween.Hash ("x",-2.6f,"time",1.5f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.easeOutElastic));	
	}
	
	// Update is called once per frame
	void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if(Input.GetKey(KeyCode.Escape)){
			iTween.MoveTo (GameObject.Find ("Dialog"),iTween.Hash ("y",0.0f,"time",0.5f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.linear));
			btnPress=true;
		}
	}
	void btnPlay(){
		if (btnPress == false) {
			Application.LoadLevel("vehicleselection");
		}
	}

	void btnFun(){
		if (btnPress == false) {
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
		}
	}
	void btnRateUs(){
		if (btnPress == false) {
			TsAdsManager.RateUs();
		}
	}
	void btnYes(){
		Application.Quit();
	}
	void btnNo(){
		btnPress = false;
		iTween.MoveTo (GameObject.Find ("Dialog"),iTween.Hash ("y",-15.0f,"time",0.5f,"delay",0f,"islocal",true,"easetype",iTween.EaseType.linear));
	}
}
