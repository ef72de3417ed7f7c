/*
 * Spins the object about one chosen local axis at speed degrees per second, scaled by frame time
 * so the rate does not depend on frame rate.
 */
using UnityEngine;

public class FanRotate : MonoBehaviour {

	public Axis RotateAxis;
	public enum Axis {X,Y,Z};
	public int speed = 40;

	void Start () {

	}

	void Update () {
		if (RotateAxis == Axis.X) {
			transform.Rotate (Vector3.right * Time.deltaTime * speed);
		} else if (RotateAxis == Axis.Y) {
			transform.Rotate (Vector3.up * Time.deltaTime * speed);
		} else if (RotateAxis == Axis.Z) {
			transform.Rotate (Vector3.forward * Time.deltaTime * speed);
		}
	}
}
