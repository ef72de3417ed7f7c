/*
 * Caches the object's tk2dTextMesh in Start and holds public minute, second and millisecond
 * fields, with seconds defaulting to 50.
 */
using UnityEngine;

public class TimeHandler : MonoBehaviour
{
    private tk2dTextMesh timer;

    public float f_Munites;

    public float f_Miliseconds;

    public float f_Seconds = 50f;

    private void Start()
    {
        timer = gameObject.GetComponent<tk2dTextMesh>();
    }

    private void Update()
    {
    }
}
