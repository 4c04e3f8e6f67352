/*
 * Spins the camera around the origin with drag-driven momentum. Press and release on this UI
 * element set a flag; while it is set, OnSwipe first bleeds speed toward zero and then adds the
 * first touch's drag. Update turns the camera by both speeds every frame. Speeds change only
 * during a press, so after release the camera keeps turning at its last speed until it is
 * disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraOrbit : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	public float sensitivity = 2f;
	public float acceleration = 1f;
	public float maxSpeed = 15f;
	public float decelerationRatio = 0.1f;
	public float accelerationRatio = 3f;
	
	private bool _onBackground;
	private float _xSpeed, _ySpeed;
	private float _decelerationRatioX, _decelerationRatioY;
	
	void OnDisable() {
		StopAllCoroutines();
		_xSpeed = 0f;
		_ySpeed = 0f;
	}

	void Update() {
		if(_onBackground) OnSwipe();
		
		// Each frame turns by speed * dt * acceleration degrees, about the camera's own up and
		// right axes through the origin.
		transform.RotateAround(Vector3.zero, transform.up, _xSpeed * Time.deltaTime * acceleration);
		transform.RotateAround(Vector3.zero, transform.right, _ySpeed * Time.deltaTime * acceleration);
		
		if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended) {
			StopAllCoroutines();
			print(_xSpeed);
			print(_ySpeed);
		}
	}
	
	void OnSwipe() {
		if(Input.touchCount > 0) {
			// Speed divided by abs(decelerationRatio * speed) reduces to
			// sign(speed)/decelerationRatio, a fixed drop toward zero. For example, speed 8, ratio
			// 0.1 and dt 0.02 give 8/0.8*0.02 = 0.2. The zero checks skip the division when a
			// speed is 0.
			_decelerationRatioX = Mathf.Abs (decelerationRatio * _xSpeed);
			_decelerationRatioY = Mathf.Abs (decelerationRatio * _ySpeed);
			if(_decelerationRatioX != 0) _xSpeed -= (_xSpeed / _decelerationRatioX) * Time.deltaTime;
			if(_decelerationRatioY != 0) _ySpeed -= (_ySpeed / _decelerationRatioY) * Time.deltaTime;
			
			// Each frame's gain is capped at plus or minus accelerationRatio: a 50-pixel drag with
			// sensitivity 2 and dt 0.02 adds 2. The vertical delta is negated.
			_xSpeed += Mathf.Clamp(Input.touches[0].deltaPosition.x * sensitivity * Time.deltaTime, -accelerationRatio, accelerationRatio);
			_ySpeed += Mathf.Clamp(-Input.touches[0].deltaPosition.y * sensitivity * Time.deltaTime, -accelerationRatio, accelerationRatio);
		}
		// Caps both speeds at plus or minus maxSpeed; this runs only while the flag is set.
		_xSpeed = Mathf.Clamp(_xSpeed, -maxSpeed, maxSpeed);
		_ySpeed = Mathf.Clamp(_ySpeed, -maxSpeed, maxSpeed);
	}
	
	public void OnPointerDown (PointerEventData eventData) {
		_onBackground = true;
	}
	
	public void OnPointerUp (PointerEventData eventData) {
		_onBackground = false;
    }
}
