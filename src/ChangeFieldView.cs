/*
 * Declares a MonoBehaviour whose Start and Update are empty, so attaching it changes nothing.
 */
using UnityEngine;

public class ChangeFieldView : MonoBehaviour {

	void Start () {
	}

	void Update () {
		
	}
}
