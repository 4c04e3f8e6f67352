/*
 * Orbits the camera horizontally around the origin, and swipes on this UI element add or brake
 * speed. Enabling it resets the camera to the stored position facing the origin and starts it
 * turning at speed 10. While a press is held, OnSwipe decays the speed and adds the first touch's
 * horizontal drag. Update applies the speed every frame, so after release the camera keeps turning
 * at its last speed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraSwipe : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	public Vector3 oroginalPos;
	public float sensitivity;
	public float acceleration;
	public float maxSpeed;
	public float decelerationRatio;
	public float accelerationRatio;
	
	private bool _onBackground;
	private float _xSpeed;
	private float _decelerationRatioX;
	
    void OnEnable() {
		transform.position = oroginalPos;
		transform.LookAt(Vector3.zero);
    	_xSpeed = 10f;
    }
    
    void OnDisable() {
    	StopAllCoroutines();
    	_xSpeed = 0f;
    }

    void Update() {
    	if(_onBackground) OnSwipe();
    	
    	// Turns by speed * dt * acceleration degrees about the camera's own up axis through the
    	// origin.
    	transform.RotateAround(Vector3.zero, transform.up, _xSpeed * Time.deltaTime * acceleration);
    	
    	if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended) {
    		StopAllCoroutines();
    		print(_xSpeed);
    	}
    }
    
    void OnSwipe() {
    	if(Input.touchCount > 0) {
    		_decelerationRatioX = Mathf.Abs(decelerationRatio * _xSpeed);
    		// Speed over abs(decelerationRatio * speed) reduces to plus or minus
    		// 1/decelerationRatio, so speed drops by that much per second toward zero. The check
    		// avoids dividing by zero.
    		if(_decelerationRatioX != 0) _xSpeed -= (_xSpeed / _decelerationRatioX) * Time.deltaTime;
    		
    		// Drag gain per frame is capped at plus or minus accelerationRatio, and the total is
    		// then capped at plus or minus maxSpeed; both caps act only during a press.
    		_xSpeed += Mathf.Clamp(Input.touches[0].deltaPosition.x * sensitivity * Time.deltaTime, -accelerationRatio, accelerationRatio);
    	}
    	_xSpeed = Mathf.Clamp (_xSpeed, -maxSpeed, maxSpeed);
    }
    
    public void OnPointerDown (PointerEventData eventData) {
    	_onBackground = true;
    }
    
    public void OnPointerUp (PointerEventData eventData) {
    	_onBackground = false;
    }
}
