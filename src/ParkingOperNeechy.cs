/*
 * Bobs the object endlessly between local y 0 and 0.57, starting upward as soon as Start runs.
 */
using UnityEngine;

public class ParkingOperNeechy : MonoBehaviour
{
    private int c;
    // Start is called before the first frame update
    private void Start()
    {
        c = 0;
        Up();
    }
    private void Up()
    {
        // The oncomplete callback calls Down by name on this object, and Down calls Up back, so
        // each 1.2-second cycle repeats with no end.
        iTween.MoveTo(gameObject, iTween.Hash("y", 0.57f, "time", 0.6f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "Down", "oncompletetarget", gameObject));

    }

    private void Down()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time", 0.6f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "Up", "oncompletetarget", gameObject));

    }
}
