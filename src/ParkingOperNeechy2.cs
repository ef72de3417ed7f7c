/*
 * Runs the same endless local-y bob between 0 and 0.57 as the other script, but waits 0.5 seconds
 * before the first rise.
 */
using UnityEngine;

public class ParkingOperNeechy2 : MonoBehaviour
{
    private int c=1;
    // Start is called before the first frame update
    private void Start()
    {
        c = 1;
        // Invoke looks the method up by its string name, so renaming Up would stop this call
        // finding it.
        Invoke("Up", 0.5f);
    }
    private void Up()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", 0.57f, "time", 0.6f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "Down", "oncompletetarget", gameObject));

    }

    private void Down()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y", 0f, "time", 0.6f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "Up", "oncompletetarget", gameObject));

    }
}
