/*
 * Drives the hue of five color targets: two sets of energy materials, the fog (camera background
 * plus light), dust and bokeh. Start records each target's base color as HSB. The Color setters
 * apply a slider-style hue, inverted as 1 - value, keep each base saturation, brightness and
 * alpha, and tint the matching UI swatch. When an Auto flag is on, Update cycles that target's hue
 * once per its duration and passes the result back through the setter, while the Set methods keep
 * toggles, sliders and labels in step with the stored values.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorsController : MonoBehaviour {
	
	public Material[] materialsEnergyA;
	public Material[] materialsEnergyB;
	public Material materialDust;
	public Material materialBokeh;
	
	public Light componentLight;
	
	public Camera componentCamera;
	
	public Text textDurationLeft;
	public Text textDurationRight;
	public Text textDurationFog;
	public Text textDurationDust;
	public Text textDurationBokeh;
	
	public Image imageColorLeft;
	public Image imageColorRight;
	public Image imageColorFog;
	public Image imageColorDust;
	public Image imageColorBokeh;
	
	public Slider sliderDurationLeft;
	public Slider sliderDurationRight;
	public Slider sliderDurationFog;
	public Slider sliderDurationDust;
	public Slider sliderDurationBokeh;
	
	public Toggle toggleAutoLeftOn, toggleAutoRightOn, toggleAutoFogOn, toggleAutoDustOn, toggleAutoBokehOn;
	public Toggle toggleAutoLeftOff, toggleAutoRightOff, toggleAutoFogOff, toggleAutoDustOff, toggleAutoBokehOff;
	
	/// <summary>
	/// Base colors recorded once in Start, one per material in the matching array. The Color
	/// setters take only saturation, brightness and alpha from them, so later hue changes leave
	/// these values as they were.
	/// </summary>
	private HSBColor[] _HSBColorsEnergyA;
	private HSBColor[] _HSBColorsEnergyB;
	private HSBColor _HSBColorDust;
	private HSBColor _HSBColorBokeh;
	private HSBColor _HSBColorLight;
	/// <summary>
	/// Base camera background color, used by the fog setter; the light uses _HSBColorLight instead.
	/// </summary>
	private HSBColor _HSBColorCameraBG;
	
	#region property HSBColorCameraBG
	public HSBColor HSBColorCameraBG {
		get {
			return _HSBColorCameraBG;
		}
		set {
			_HSBColorCameraBG = value;
		}
	}
	#endregion
	
	void Start () {
		InitializeBaseHSBColors();
	}
	
	/// <summary>
	/// Reads each material's _TintColor plus the light and camera colors. It must run before any
	/// Color setter or Auto update, because those index these arrays and read these values.
	/// </summary>
	void InitializeBaseHSBColors () {
		_HSBColorsEnergyA = new HSBColor[materialsEnergyA.Length];
		_HSBColorsEnergyB = new HSBColor[materialsEnergyB.Length];
		
		for(int i = 0; i < _HSBColorsEnergyA.Length; i++) _HSBColorsEnergyA[i] = HSBColor.FromColor(materialsEnergyA[i].GetColor("_TintColor"));
		for(int i = 0; i < _HSBColorsEnergyB.Length; i++) _HSBColorsEnergyB[i] = HSBColor.FromColor(materialsEnergyB[i].GetColor("_TintColor"));
		_HSBColorDust = HSBColor.FromColor(materialDust.GetColor("_TintColor"));
		_HSBColorBokeh = HSBColor.FromColor(materialBokeh.GetColor("_TintColor"));
		_HSBColorLight = HSBColor.FromColor(componentLight.color);
		HSBColorCameraBG = HSBColor.FromColor(componentCamera.backgroundColor);
	}
	
	void Update () {
		// Writes the cycling hue to every material, then reads the first material's hue back
		// (about the progress just written) into ColorLeft. That setter writes 1 - that hue, so
		// progress 0.3 leaves the materials and the swatch at hue 0.7. The array needs at least
		// one material.
		if(AutoLeft) {
			for(int i = 0; i < materialsEnergyA.Length; i++) {
				materialsEnergyA[i].SetColor("_TintColor", ColorLerpHSB(_HSBColorsEnergyA[i], DurationLeft));
			}
			ColorLeft = HSBColor.FromColor(materialsEnergyA[0].GetColor("_TintColor")).h;
		}
		
		if(AutoRight) {
			for(int i = 0; i < materialsEnergyB.Length; i++) {
				materialsEnergyB[i].SetColor("_TintColor", ColorLerpHSB(_HSBColorsEnergyB[i], DurationRight));
			}
			ColorRight = HSBColor.FromColor(materialsEnergyB[0].GetColor("_TintColor")).h;
		}
		
		if(AutoFog) {
			// Same pattern for fog: the background gets the cycling hue, then ColorFog rewrites
			// both the background and the light at the inverted hue.
			componentCamera.backgroundColor = ColorLerpHSB(HSBColorCameraBG, DurationFog);
			ColorFog = HSBColor.FromColor(componentCamera.backgroundColor).h;
		}
		
		if(AutoDust) {
			materialDust.SetColor("_TintColor", ColorLerpHSB(_HSBColorDust, DurationDust));
			ColorDust = HSBColor.FromColor(materialDust.GetColor("_TintColor")).h;
		}
		
		if(AutoBokeh) {
			materialBokeh.SetColor("_TintColor", ColorLerpHSB(_HSBColorBokeh, DurationBokeh));
			ColorBokeh = HSBColor.FromColor(materialBokeh.GetColor("_TintColor")).h;
		}
	}
	
	// Utils
	string GetDurationText (float value) {
		// Rounds to whole seconds with an s suffix, so 12.6 becomes "13s".
		return string.Format("{0:0}s", value);
	}
	
	#region property MinMaxDuration
	/// <summary>
	/// Every SetDuration method clamps to this range and copies it onto its slider. At its default
	/// of (0,0) every duration would clamp to 0, so it must be assigned before those calls.
	/// </summary>
	Vector2 _minMaxDuration;
	public Vector2 MinMaxDuration {
		get {
			return _minMaxDuration;
		}
		set {
			_minMaxDuration = value;
		}
	}
	#endregion
	
	Color ColorLerpHSB (HSBColor baseColor, float duration) {
		// Mathf.Repeat wraps time into [0, duration), so the hue sweeps from 0 to 1 once per
		// duration: duration 10 at time 23 gives 3/10 = 0.3. Saturation, brightness and alpha come
		// from the base color.
		float progress = Mathf.Repeat(Time.time, duration) / duration;
		return HSBColor.ToColor(new HSBColor(progress, baseColor.s, baseColor.b, baseColor.a));
	}
	
	Color ColorLerpGradient (Gradient gradient, float duration) {
		// Uses the same wrapped progress to sample the gradient.
		float progress = Mathf.Repeat(Time.time, duration) / duration;
		return gradient.Evaluate(progress);
	}
	
	Color ColorLerpArray (Color[] array, float t) {
		// Spreads t across the array and blends the two neighboring colors. With t 0.6 over 5
		// colors, value is 2.4, so array[2] and array[3] are mixed with weight 0.4.
		float value = t * (array.Length - 1);
		Color aColor = array[(int)value];
		Color bColor = array[(int)(value + 1)];
		float delta = value - (int)value;
		return Color.Lerp(aColor, bColor, delta);
	}
	
	#region property ColorLeft
	public float ColorLeft {
		set {
			for(int i = 0; i < materialsEnergyA.Length; i++) {
				materialsEnergyA[i].SetColor("_TintColor", HSBColor.ToColor(new HSBColor(1f - value, _HSBColorsEnergyA[i].s, _HSBColorsEnergyA[i].b, _HSBColorsEnergyA[i].a)));
			}
			// The swatch uses full saturation and brightness, so it shows the pure hue whatever
			// the base color. It is tinted only while the image is active.
			if(imageColorLeft.IsActive()) imageColorLeft.color = HSBColor.ToColor(new HSBColor(1f - value, 1f, 1f, 1f));
		}
	}
	#endregion
	
	#region property ColorRight
	public float ColorRight {
		set {
			for(int i = 0; i < materialsEnergyB.Length; i++) {
				materialsEnergyB[i].SetColor("_TintColor", HSBColor.ToColor(new HSBColor(1f - value, _HSBColorsEnergyB[i].s, _HSBColorsEnergyB[i].b, _HSBColorsEnergyB[i].a)));

			}
			if(imageColorRight.IsActive()) imageColorRight.color = HSBColor.ToColor(new HSBColor(1f - value, 1f, 1f, 1f));
		}
	}
	#endregion
	
	#region property ColorFog
	public float ColorFog {
		set {
			// One hue drives both the light and the camera background, and each keeps its own base
			// saturation, brightness and alpha.
			componentLight.color = HSBColor.ToColor(new HSBColor(1f - value, _HSBColorLight.s, _HSBColorLight.b, _HSBColorLight.a));
			componentCamera.backgroundColor = HSBColor.ToColor(new HSBColor(1f - value, HSBColorCameraBG.s, HSBColorCameraBG.b, HSBColorCameraBG.a));
			if(imageColorFog.IsActive()) imageColorFog.color = HSBColor.ToColor(new HSBColor(1f - value, 1f, 1f, 1f));
		}
	}
	#endregion
	
	#region property ColorDust
	public float ColorDust {
		set {
			materialDust.SetColor("_TintColor", HSBColor.ToColor(new HSBColor(1f - value, _HSBColorDust.s, _HSBColorDust.b, _HSBColorDust.a)));
			if(imageColorDust.IsActive()) imageColorDust.color = HSBColor.ToColor(new HSBColor(1f - value, 1f, 1f, 1f));
		}
	}
	#endregion
	
	#region property ColorBokeh
	public float ColorBokeh {
		set {
			materialBokeh.SetColor("_TintColor", HSBColor.ToColor(new HSBColor(1f - value, _HSBColorBokeh.s, _HSBColorBokeh.b, _HSBColorBokeh.a)));
			if(imageColorBokeh.IsActive()) imageColorBokeh.color = HSBColor.ToColor(new HSBColor(1f - value, 1f, 1f, 1f));
		}
	}
	#endregion
	
	#region AutoLeft
	bool _autoLeft;
	public bool AutoLeft {
		get {
			return _autoLeft;
		}
		set {
			_autoLeft = value;
		}
	}
	/// <summary>
	/// Turns on the On or Off toggle that matches the value, then stores the flag that Update
	/// reads. The other SetAuto methods follow the same pattern.
	/// </summary>
	public void SetAutoLeft (bool value) {
		if(value) toggleAutoLeftOn.isOn = true;
		else toggleAutoLeftOff.isOn = true;
		AutoLeft = value;
	}
	#endregion
	
	#region AutoRight
	bool _autoRight;
	public bool AutoRight {
		get {
			return _autoRight;
		}
		set {
			_autoRight = value;
		}
	}
	public void SetAutoRight (bool value) {
		if(value) toggleAutoRightOn.isOn = true;
		else toggleAutoRightOff.isOn = true;
		AutoRight = value;
	}
	#endregion
	
	#region AutoFog
	bool _autoFog;
	public bool AutoFog {
		get {
			return _autoFog;
		}
		set {
			_autoFog = value;
		}
	}
	public void SetAutoFog (bool value) {
		if(value) toggleAutoFogOn.isOn = true;
		else toggleAutoFogOff.isOn = true;
		AutoFog = value;
	}
	#endregion
	
	#region AutoDust
	bool _autoDust;
	public bool AutoDust {
		get {
			return _autoDust;
		}
		set {
			_autoDust = value;
		}
	}
	public void SetAutoDust (bool value) {
		if(value) toggleAutoDustOn.isOn = true;
		else toggleAutoDustOff.isOn = true;
		AutoDust = value;
	}
	#endregion
	
	#region AutoBokeh
	bool _autoBokeh;
	public bool AutoBokeh {
		get {
			return _autoBokeh;
		}
		set {
			_autoBokeh = value;
		}
	}
	public void SetAutoBokeh (bool value) {
		if(value) toggleAutoBokehOn.isOn = true;
		else {
			toggleAutoBokehOff.isOn = true;
			// Unlike the other SetAuto methods, the Off case here also gives this toggle the UI
			// selection.
			toggleAutoBokehOff.Select();
		}
		AutoBokeh = value;
	}
	#endregion
	
	#region DurationLeft
	float _durationLeft;
	public float DurationLeft {
		get {
			return _durationLeft;
		}
		set {
			_durationLeft = value;
			// Each Duration setter refreshes its label. The value is not clamped here, only in the
			// SetDuration methods.
			textDurationLeft.text = GetDurationText(value);
		}
	}
	public void SetDurationLeft (float value) {
		// Clamps the value into MinMaxDuration, resets the slider's range, moves the slider, then
		// stores the value and updates the label. With range (5, 60), an input of 100 becomes 60
		// and shows "60s". The other SetDuration methods do the same for their own target.
		value = Mathf.Clamp(value, MinMaxDuration.x, MinMaxDuration.y);
        sliderDurationLeft.minValue = MinMaxDuration.x;
        sliderDurationLeft.maxValue = MinMaxDuration.y;
		sliderDurationLeft.value = value;
		DurationLeft = value;
	}
	#endregion
	
	#region DurationRight
	float _durationRight;
	public float DurationRight {
		get {
			return _durationRight;
		}
		set {
			_durationRight = value;
			textDurationRight.text = GetDurationText(value);
		}
	}
	public void SetDurationRight (float value) {
		value = Mathf.Clamp(value, MinMaxDuration.x, MinMaxDuration.y);
        sliderDurationRight.minValue = MinMaxDuration.x;
        sliderDurationRight.maxValue = MinMaxDuration.y;
		sliderDurationRight.value = value;
		DurationRight = value;
	}
	#endregion
	
	#region DurationFog
	float _durationFog;
	public float DurationFog {
		get {
			return _durationFog;
		}
		set {
			_durationFog = value;
			textDurationFog.text = GetDurationText(value);
		}
	}
	public void SetDurationFog (float value) {
		value = Mathf.Clamp(value, MinMaxDuration.x, MinMaxDuration.y);
        sliderDurationFog.minValue = MinMaxDuration.x;
        sliderDurationFog.maxValue = MinMaxDuration.y;
		sliderDurationFog.value = value;
		DurationFog = value;
	}
	#endregion
	
	#region DurationDust
	float _durationDust;
	public float DurationDust {
		get {
			return _durationDust;
		}
		set {
			_durationDust = value;
			textDurationDust.text = GetDurationText(value);
		}
	}
	public void SetDurationDust (float value) {
		value = Mathf.Clamp(value, MinMaxDuration.x, MinMaxDuration.y);
        sliderDurationDust.minValue = MinMaxDuration.x;
        sliderDurationDust.maxValue = MinMaxDuration.y;
		sliderDurationDust.value = value;
		DurationDust = value;
	}
	#endregion
	
	#region DurationBokeh
	float _durationBokeh;
	public float DurationBokeh {
		get {
			return _durationBokeh;
		}
		set {
			_durationBokeh = value;
			textDurationBokeh.text = GetDurationText(value);
		}
	}
	public void SetDurationBokeh (float value) {
		value = Mathf.Clamp(value, MinMaxDuration.x, MinMaxDuration.y);
        sliderDurationBokeh.minValue = MinMaxDuration.x;
        sliderDurationBokeh.maxValue = MinMaxDuration.y;
		sliderDurationBokeh.value = value;
		DurationBokeh = value;
	}
	#endregion
}
