/*
 * Resets the camera to a stored position facing the origin when enabled, then orbits it around the
 * world up axis at rotationSpeed degrees per second (10 gives a full turn in 36 seconds).
 */
using UnityEngine;

public class CameraAuto : MonoBehaviour {

	public float rotationSpeed;
	public Vector3 oroginalPos;

	void OnEnable () {
		transform.position = oroginalPos;
		transform.LookAt(Vector3.zero);
	}
	
	void Update () {
		transform.RotateAround(Vector3.zero, Vector3.up, rotationSpeed * Time.deltaTime);
	}
}
