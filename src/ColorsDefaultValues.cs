/*
 * Pushes inspector defaults into a ColorsController once at Start: first the five Auto flags, then
 * the duration range and the five durations. The range is assigned before the SetDuration calls
 * because each of them clamps its value to the range and copies the range onto its slider.
 */
using UnityEngine;

public class ColorsDefaultValues : MonoBehaviour {
	
	public ColorsController colorsController;
	
	public bool autoColorLeft;
	public bool autoColorRight;
	public bool autoColorFog;
	public bool autoColorDust;
	public bool autoColorBokeh;
	
	public Vector2 minMaxAutoDuration;
	public float autoDurationLeft;
	public float autoDurationRight;
	public float autoDurationFog;
	public float autoDurationDust;
	public float autoDurationBokeh;
	
	void Start () {
		InitializeAutoFlags();
		InitializeTransitionDuration();
	}
	
	//Initialize colors
	void InitializeAutoFlags () {
		// Each SetAuto call also switches the matching On or Off toggle in the UI.
		colorsController.SetAutoLeft(autoColorLeft);
		colorsController.SetAutoRight(autoColorRight);
		colorsController.SetAutoFog(autoColorFog);
		colorsController.SetAutoDust(autoColorDust);
		colorsController.SetAutoBokeh(autoColorBokeh);
	}
	
	void InitializeTransitionDuration () {
		colorsController.MinMaxDuration = minMaxAutoDuration;
		colorsController.SetDurationLeft(autoDurationLeft);
		colorsController.SetDurationRight(autoDurationRight);
		colorsController.SetDurationFog(autoDurationFog);
		colorsController.SetDurationDust(autoDurationDust);
		colorsController.SetDurationBokeh(autoDurationBokeh);
	}
}
