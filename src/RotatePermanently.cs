/*
 * Rotates its object every frame by the three speed values in degrees, by default 1 around y.
 */
using UnityEngine;

public class RotatePermanently : MonoBehaviour {

	public float speed_x;
	public float speed_z;
	public float speed_y = 1;

	void Update () {
		transform.Rotate (new Vector3(speed_x, speed_y, speed_z));
	}
}
