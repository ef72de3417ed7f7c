/*
 * Deactivates its own GameObject five seconds after Start.
 */
using UnityEngine;

public class FalseThis : MonoBehaviour {

	void Start () {
		Invoke ("FalseIt", 5f);
	}

	void FalseIt () {
		this.gameObject.SetActive (false);
	}
}
