/*
 * Moves the object linearly over four seconds to a fixed local position. iTween then calls
 * SecondAnim, which enables OpenHood on a named child of the main player, turns this object and
 * plays Repairing.
 */
using UnityEngine;

public class GarageWorker : MonoBehaviour {

	void Start () {
		iTween.MoveTo (this.gameObject, iTween.Hash ("x", 2.15f, "y", -1.3f, "z", 14.85f, "time", 4f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "SecondAnim", "oncompletetarget", this.gameObject));
	}

	void Update () {

	}

	void SecondAnim () {
		play.playScript.mainPlayer.transform.GetChild (0).GetChild (0).Find ("OpenHood").GetComponent<OpenHood> ().enabled = true;
		transform.rotation = Quaternion.Euler (0, 125, 0);
		GetComponent<Animation> ().Play ("Repairing");
	}
}
