/*
 * Moves the object every frame by speed times direction, component by component; the defaults give
 * 3 units per second to the left.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour
{
    public Vector2 speed = new Vector2(3f, 0f);
    public Vector2 direction = new Vector2(-1f, 0f);

    private void Update()
    {
        var vector = new Vector3(speed.x * direction.x, speed.y * direction.y, 0f);
        vector *= Time.deltaTime;
        transform.Translate(vector);
    }
}
