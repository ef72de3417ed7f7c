/*
 * Drives a splineMove path from the keyboard. Start begins the path and pauses it at once, and
 * Update resumes it on Up arrow while the tween exists but is not playing. OnGUI draws infoText in
 * a box at the right edge whenever movement is stopped.
 */
using DG.Tweening;
using UnityEngine;

public class CameraInputDemo : MonoBehaviour
{
    private SWS.splineMove myMove;

    public string infoText = "Welcome to this customized input example";

    private void Start()
    {
        myMove = gameObject.GetComponent<SWS.splineMove>();
        myMove.StartMove();
        myMove.Pause(0.0f);
    }

    private void Update()
    {
        if (myMove.tween == null || myMove.tween.IsPlaying()) return;

        if (Input.GetKeyDown(KeyCode.UpArrow))
            myMove.Resume();
    }

    private void OnGUI()
    {
        if (myMove.tween != null && myMove.tween.IsPlaying()) return;

        GUI.Box(new Rect(Screen.width - 150f, Screen.height / 2, 150f, 100f), string.Empty);

        var area = new Rect(Screen.width - 130f, Screen.height / 2 + 10f, 110f, 90f);
        GUI.Label(area, infoText);
    }

    /// <summary>
    /// Replaces the text that OnGUI shows the next time movement is stopped.
    /// </summary>
    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
