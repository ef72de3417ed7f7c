/*
 * Rotates this object to local x -25 over two seconds, then after nine seconds rotates it back to
 * 0 in one second.
 */
using UnityEngine;

public class OpenHood : MonoBehaviour
{

	void Start ()
	{
		iTween.RotateTo (this.gameObject, iTween.Hash ("x", -25f, "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
		Invoke ("CloseIt", 9);
	}

	void Update ()
	{
	
	}

	void CloseIt ()
	{
		iTween.RotateTo (this.gameObject, iTween.Hash ("x", 0f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
	}
}
