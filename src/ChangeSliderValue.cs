/*
 * Sets the attached Scrollbar to 1 on start, then to 0 one second later.
 */
using UnityEngine;

public class ChangeSliderValue : MonoBehaviour {

	void Start () {
		GetComponent<UnityEngine.UI.Scrollbar> ().value = 1f;
		Invoke ("Change", 1f);
	}

	void Change () {
		GetComponent<UnityEngine.UI.Scrollbar>().value = 0f;
	}
}
