/*
 * Drifts the object right and slightly down every frame until a delayed FalseThis call stops the
 * motion after nine seconds.
 */
using UnityEngine;

public class CameraMovement2 : MonoBehaviour {

	bool stopIt;

	void Start () {
		stopIt = false;
		Invoke ("FalseThis", 9f);
	}

	void Update () {
		if (!stopIt) {
			transform.Translate(Vector3.right * Time.deltaTime * 1f);
			transform.Translate(Vector3.down * Time.deltaTime * 0.2f);
		}
	}

	void FalseThis () {
		stopIt = true;
	}

}
