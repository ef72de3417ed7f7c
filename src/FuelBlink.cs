/*
 * Every half second, switches the clipped sprite between white and red, with red only while its
 * clip height is below 0.45, so a low gauge blinks.
 */
using UnityEngine;

public class FuelBlink : MonoBehaviour {

	void Start () {
		Original ();
	}

	void Original () {
		GetComponent<tk2dClippedSprite> ().color = new Color32 (255, 255, 255, 255);
		Invoke ("Red", 0.5f);
	}

	void Red () {
		if (GetComponent<tk2dClippedSprite> ().ClipRect.height < 0.45f) {
			GetComponent<tk2dClippedSprite> ().color = new Color32 (255, 0, 0, 255);
		}
		Invoke ("Original", 0.5f);
	}
}
