/*
 * Animates an eight-tile level menu and starts the chosen level. Start sends each tile L1-L8 on a
 * half-second easeOutBack move, and each move's oncomplete callback (position1-position8) sends
 * the same tile on a second leg. L1/L5 go to x 2.9 then -2.84, L4/L8 go the other way, L2/L3 go to
 * y -1.1 then 0.445, and L6/L7 go to 0.445 then -1.2. Lock objects "l1", "l2", ... are hidden for
 * each unlocked level. btnLevel saves the picked number as "levelConditions" and loads
 * "playscreen" synchronously.
 */
using UnityEngine;

/// <summary>
/// Levels menu is arrangement in sequence to appear. levels are moved linearly to a fixed place by using ITween
/// </summary>

public class LevelsScript : MonoBehaviour {

	private static int Level=1,levelConditions=1;
	public GameObject loadingMenu;
	bool btnPress;
	float delay = 0.5f;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{
		btnPress = false;
		Level = 1;
		// The oncomplete names are sent as messages to this GameObject, so each positionN method
		// must keep its exact name to fire.
		iTween.MoveTo (GameObject.Find ("L1"),iTween.Hash ("x",2.9f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","position1","oncompletetarget",this.gameObject));
		iTween.MoveTo (GameObject.Find ("L5"),iTween.Hash ("x",2.9f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","position5","oncompletetarget",this.gameObject));
		iTween.MoveTo (GameObject.Find ("L2"),iTween.Hash ("y",-1.1f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","position2","oncompletetarget",this.gameObject));
		iTween.MoveTo (GameObject.Find ("L3"),iTween.Hash ("y",-1.1f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","position3","oncompletetarget",this.gameObject));
		iTween.MoveTo (GameObject.Find ("L6"),iTween.Hash ("y",0.445f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","position6","oncompletetarget",this.gameObject));
		iTween.MoveTo (GameObject.Find ("L7"),iTween.Hash ("y",0.445f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","position7","oncompletetarget",this.gameObject));
		iTween.MoveTo (GameObject.Find ("L4"),iTween.Hash ("x",-2.84f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","position4","oncompletetarget",this.gameObject));
		iTween.MoveTo (GameObject.Find ("L8"),iTween.Hash ("x",-2.84f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack,"oncomplete","position8","oncompletetarget",this.gameObject));
		// A missing key reads as 0, so level 1 counts as unlocked on a first run.
		if(PlayerPrefs.GetInt ("Level")==0){
			PlayerPrefs.SetInt("Level",1);
		}
		Debug.Log (PlayerPrefs.GetInt ("Level"));
		// Counts from 1 because locks are named "l1" to "lN". GameObject.Find only returns active
		// objects, so each of these locks must exist and be active here; otherwise SetActive is
		// called on null.
		for (int a = 1; a<=PlayerPrefs.GetInt ("Level"); a++) {
			GameObject.Find ("l"+a).SetActive (false);
		}
	}

	/// <summary>
	/// Second leg for L1: after reaching x 2.9 it moves on to -2.84 with the same half-second
	/// easeOutBack.
	/// </summary>
	void  position1 ()
	{
		iTween.MoveTo (GameObject.Find ("L1"),iTween.Hash ("x",-2.84f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}

	void  position5 ()
	{
		iTween.MoveTo (GameObject.Find ("L5"),iTween.Hash ("x",-2.84f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}


	void  position2 ()
	{
		iTween.MoveTo (GameObject.Find ("L2"),iTween.Hash ("y",0.445f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}

	void  position3 ()
	{
		iTween.MoveTo (GameObject.Find ("L3"),iTween.Hash ("y",0.445f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}

	void  position6 ()
	{
		iTween.MoveTo (GameObject.Find ("L6"),iTween.Hash ("y",-1.2f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}

	void  position7 ()
	{
		iTween.MoveTo (GameObject.Find ("L7"),iTween.Hash ("y",-1.2f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}

	void  position4 ()
	{
		iTween.MoveTo (GameObject.Find ("L4"),iTween.Hash ("x",2.9f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}
	void  position8 ()
	{
		iTween.MoveTo (GameObject.Find ("L8"),iTween.Hash ("x",2.9f,"time",0.5f,"easetype",iTween.EaseType.easeOutBack));
	}

	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			Application.LoadLevel ("menu");
		}		
	}

	void btnLevel (int num)
	{
		// Numbers above the saved "Level" value are ignored.
		if (btnPress == false && num <= PlayerPrefs.GetInt ("Level")) {
			PlayerPrefs.SetInt ("levelConditions", num);
			loadingMenu.SetActive (true);
			Application.LoadLevel ("playscreen");
		}
	}
}
