/*
 * Rotation helper whose static isSlideEffectDone flag reports whether a slide has finished.
 * slideEffect clears the flag, waits half a second, rotates the object to angle on the named axis,
 * then removes its own component once the given time has passed. rotateDone, named as the iTween
 * onComplete callback, sets the flag back to true.
 */
using System.Collections;
using UnityEngine;

public class SlideEffect : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one flag.
    /// </summary>
    public static bool isSlideEffectDone = true;

    private float angle;

    private string axis;

    private float speed;

    private float time;

    public SlideEffect(float angle, float time, float speed, string axis)
    {
        this.angle = angle;
        this.time = time;
        this.axis = axis;
        this.speed = speed;
    }

    private void Start()
    {
    }

    private IEnumerator slideEffect(float angle, float time, float speed, string axis)
    {
        isSlideEffectDone = false;
        yield return new WaitForSeconds(0.5f);
        iTween.RotateTo(
            gameObject,
            iTween.Hash(axis, angle, "time", time, "speed", speed, "onComplete", "rotateDone", "onCompleteTarget",
                gameObject)
        );
        yield return new WaitForSeconds(time);
        Destroy(gameObject.GetComponent<SlideEffect>());
    }

    public static void rotateDone()
    {
        isSlideEffectDone = true;
    }


    ~SlideEffect()
    {
        angle = 0f;
        speed = 0f;
        time = 0f;
        axis = null;
    }

    private void Update()
    {
    }
}
