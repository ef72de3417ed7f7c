/*
 * Bobs the object 0.2 units down and back, forever, with a half-second easeOutSine ping-pong, and
 * pins the target z to 0.
 */
using UnityEngine;

public class DownArrowEffect : MonoBehaviour
{
    private void Start()
    {
        iTween.MoveTo(
            gameObject,
            iTween.Hash(
                "position",
                new Vector3(gameObject.transform.position.x, gameObject.transform.position.y - 0.2f, 0f),
                "easeType",
                iTween.EaseType.easeOutSine,
                "time",
                0.5f,
                "loopType",
                iTween.LoopType.pingPong
            )
        );
    }
}
