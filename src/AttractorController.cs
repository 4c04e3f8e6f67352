/*
 * Moves every attractor transform to the world point under the first touch while a press that
 * began on this UI element is held. OnPointerDown and OnPointerUp set a flag that Update checks
 * each frame, and MoveAttractors places the attractors and shows the dust attractor. An ending
 * touch hides the dust attractor again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AttractorController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	public Transform[] attractors;
	public Transform dustAttractor;
	
	private bool _onBackground;
	
	public void OnPointerDown (PointerEventData eventData) {
		_onBackground = true;
	}
	
	public void OnPointerUp (PointerEventData eventData) {
		_onBackground = false;
    }
	
	void MoveAttractors (Vector3 position) {
		// Depth 4 maps the touch onto a plane 4 world units in front of the main camera along its
		// view.
		Vector3 worldPos = Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, 4f));
		
		for(int i = 0; i < attractors.Length; i++) {
			attractors[i].position = worldPos;
		}
		
		if(!dustAttractor.gameObject.activeSelf) dustAttractor.gameObject.SetActive(true);
		dustAttractor.position = worldPos;
	}
	
	void DisableDustAttractor () {
		dustAttractor.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Hides the dust attractor and returns every attractor to the origin; any exception thrown
	/// while doing so is caught and discarded.
	/// </summary>
	void OnDisable () {
		try {
			DisableDustAttractor();
			for(int i = 0; i < attractors.Length; i++) {
				attractors[i].position = Vector3.zero;
			}
		}
		catch {
			
		}
	}
	
	void Update () {
		if(_onBackground && Input.touchCount > 0) {
			MoveAttractors(Input.touches[0].position);
			if(Input.touches[0].phase == TouchPhase.Ended) DisableDustAttractor();
		}
		
		// This check does not depend on the flag, so a touch that ends anywhere hides the dust
		// attractor.
		if(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended) DisableDustAttractor();
	}
}
