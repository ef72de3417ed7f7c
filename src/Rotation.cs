/*
 * Tilts the object 5 degrees on z, then turns it once toward z of minus 15000 at linear speed 20.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    private void Start()
    {
        gameObject.transform.Rotate(new Vector3(0f, 0f, 5f));
        iTween.RotateTo(
            gameObject,
            iTween.Hash("z", -15000f, "speed", 20f, "easeType", iTween.EaseType.linear)
        );
    }

    private void Update()
    {
    }
}
