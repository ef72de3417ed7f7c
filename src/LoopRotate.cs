/*
 * Spins the object in a loop toward y of minus 1080, three full turns, at linear speed 30; the
 * zero Rotate has no effect.
 */
using UnityEngine;

public class LoopRotate : MonoBehaviour
{
    private void Start()
    {
        gameObject.transform.Rotate(new Vector3(0f, 0f, 0f));
        iTween.RotateTo(
            gameObject,
            iTween.Hash("y", -1080f, "loopType", iTween.LoopType.loop, "speed", 30f, "easeType",
                iTween.EaseType.linear)
        );
    }

    private void Update()
    {
    }
}
