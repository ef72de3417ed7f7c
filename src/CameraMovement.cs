/*
 * Puts the object at a fixed local position with zero rotation, then drifts it left and slightly
 * up every frame until FalseThis stops it ten seconds later.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

    bool stopIt;

	public void Start () {

		transform.localPosition = new Vector3 (-3.0f, 2.28f, -2.5f);
		transform.localRotation = Quaternion.Euler (0f, 0f, 0f);
		stopIt = false;
		Invoke ("FalseThis", 10f);
	}

	void Update () {
		if (!stopIt) {
            transform.Translate(Vector3.left * Time.deltaTime * 1f);
            transform.Translate(Vector3.up * Time.deltaTime * 0.3f);
        }
	}

	void FalseThis () {
		stopIt = true;
	}
}
