/*
 * Pulses the object's x and y scale toward 1 and back, forever, with a half-second elastic
 * ping-pong.
 */
using UnityEngine;

public class ScaleBtnEffect : MonoBehaviour
{
    private void Start()
    {
        iTween.ScaleTo(
            gameObject,
            iTween.Hash(
                "x",
                1f,
                "y",
                1f,

                "time",
                0.5f,
                "easetype",
                iTween.EaseType.easeOutElastic,

                "loopType",
                iTween.LoopType.pingPong
            )
        );
    }
}
