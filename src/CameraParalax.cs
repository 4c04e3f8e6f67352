/*
 * Shifts the camera away from originalPos, opposite the device's tilt, and keeps it facing the
 * origin. The target is originalPos offset by the negated accelerometer x and y times sensitivity;
 * x 0.5 with sensitivity 1 puts the target 0.5 to the left. Each frame the camera covers
 * smoothSpeed of the remaining distance, so the rate depends on frame rate.
 */
using UnityEngine;

public class CameraParalax : MonoBehaviour {
    public float sensitivity = 1f; // How sensitive the pan is to acceleration
    public float smoothSpeed = 0.01f; // How smoothly the camera pans
 
    private float xTilt;
    private float yTilt;
    private float zTilt;
 
    private Vector3 targetPos = Vector3.zero; 
   
    public Vector3 originalPos;

    void Update () {
		xTilt = -Input.acceleration.x;
    	yTilt = -Input.acceleration.y;
    	zTilt = Input.acceleration.z;
 
    	targetPos = new Vector3(originalPos.x + xTilt * sensitivity, originalPos.y + yTilt * sensitivity, originalPos.z);
    
    	gameObject.transform.position = Vector3.Lerp (transform.position, targetPos, smoothSpeed);
    	
    	transform.LookAt(Vector3.zero);
	}
}
