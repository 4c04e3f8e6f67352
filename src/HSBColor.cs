/*
 * Converts colours between RGB and hue, saturation and brightness, carrying alpha through
 * unchanged.
 */
using System;
using UnityEngine;

/// <summary>
/// A colour as hue, saturation, brightness and alpha, each 0 to 1 (the hexcone HSV model). Hue 1
/// is the same colour as hue 0.
/// </summary>
public struct HSBColor {
	
	public float h;
	public float s;
	public float b;
	public float a;
	
	public HSBColor (float h, float s, float b, float a) {
		this.h = h;
		this.s = s;
		this.b = b;
		this.a = a;
	}
	
	/// <summary>
	/// Example: for (1, 0.5, 0), max is 1 and delta is 1, and red is the largest, so hue = 0.5 / 6
	/// ≈ 0.083, saturation is 1 and brightness is 1. Black gives saturation 0 instead of dividing
	/// by zero.
	/// </summary>
	public static HSBColor FromColor (Color color) {
		float max = Math.Max(color.r, Math.Max(color.g, color.b));
		float delta = max - Math.Min(color.r, Math.Min(color.g, color.b));
		float hue = 0f;
		if(delta > 0f) {
			if(max == color.r) hue = (color.g - color.b) / delta;
			else if(max == color.g) hue = (color.b - color.r) / delta + 2f;
			else hue = (color.r - color.g) / delta + 4f;
			hue = Mathf.Repeat(hue / 6f, 1f);
		}
		return new HSBColor(hue, max > 0f ? delta / max : 0f, max, color.a);
	}
	
	public static Color ToColor (HSBColor hsbColor) {
		float sector = Mathf.Repeat(hsbColor.h, 1f) * 6f;
		// Repeat can return exactly 1, which makes sector 6, so % 6 folds it to 0 and hue 1 gives
		// the same colour as hue 0. Hue 0.083 gives sector 0.5 and turns back into (1, 0.5, 0).
		int i = (int)sector % 6;
		float f = sector - (int)sector;
		float v = hsbColor.b;
		float p = v * (1f - hsbColor.s);
		float q = v * (1f - hsbColor.s * f);
		float t = v * (1f - hsbColor.s * (1f - f));
		switch(i) {
			case 0: return new Color(v, t, p, hsbColor.a);
			case 1: return new Color(q, v, p, hsbColor.a);
			case 2: return new Color(p, v, t, hsbColor.a);
			case 3: return new Color(p, q, v, hsbColor.a);
			case 4: return new Color(t, p, v, hsbColor.a);
			default: return new Color(v, p, q, hsbColor.a);
		}
	}
}
