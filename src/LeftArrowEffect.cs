/*
 * Nudges the object 0.2 units right and back, forever, with a half-second easeOutSine ping-pong,
 * and pins the target z to 0; Update does nothing.
 */
using UnityEngine;

public class LeftArrowEffect : MonoBehaviour
{
    private void Start()
    {
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
                "position",
                new Vector3(gameObject.transform.position.x + 0.2f, gameObject.transform.position.y, 0f),
                "easeType",
                iTween.EaseType.easeOutSine,
                "time",
                0.5f,
                "loopType",
                iTween.LoopType.pingPong
            )
        );
    }

    private void Update()
    {
    }
}
