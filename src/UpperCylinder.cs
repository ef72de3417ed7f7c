/*
 * Swings this object's local z rotation between 90 and -90 degrees, one second per leg, with each
 * iTween leg's oncomplete starting the other. After eight seconds StopIt turns off WashParticles
 * and ends the swing.
 */
using UnityEngine;

public class UpperCylinder : MonoBehaviour
{

    bool stopIt;
    // Use this for initialization
    public void Start()
    {
        stopIt = false;
        Forward();
        Invoke("StopIt", 8);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void Forward()
    {
        if (!stopIt)
        {
            iTween.RotateTo(gameObject, iTween.Hash("z", 90f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "Backward", "oncompletetarget", gameObject));
        }
    }

    void Backward()
    {
        if (!stopIt)
        {
            iTween.RotateTo(gameObject, iTween.Hash("z", -90f, "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "Forward", "oncompletetarget", gameObject));
        }
    }

    void StopIt()
    {
        GameObject.Find("CarWashFinal").transform.Find("Camera").transform.Find("WashParticles").gameObject.SetActive(false);
        // Forward and Backward check this flag before each new leg, so the leg already running
        // still finishes.
        stopIt = true;
    }
}
