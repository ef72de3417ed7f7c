using UnityEngine;

/// <summary>
/// Petrol station trigger. CollisionScript sets checkDistNow while the player's car is inside; once
/// the car stops within 1.5 of the pump it is frozen and the refill screen opens. play.FillFuel and
/// play.NoFuel close it again.
/// </summary>
public class FuelRefilling : MonoBehaviour {

	public bool checkDistNow;
	public bool once;

	void Update () {
		// once keeps the screen from opening again until the car leaves the trigger.
		if (checkDistNow && !once) {
			if (Vector3.Distance (play.playScript.mainPlayer.transform.position, transform.position) <= 1.5f) {
				once = true;
				play.playScript.mainPlayer.GetComponent<Rigidbody> ().isKinematic = true;
				play.playScript.HideControlles ();
				iTween.ScaleTo (GameObject.Find ("PetrolRefillScreen"), iTween.Hash ("x", 1f, "y", 1f, "z", 1f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
			}
		}
	}
}
