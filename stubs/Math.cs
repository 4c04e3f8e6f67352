// Stand-in for the Unity engine, not the engine: its vector, colour and number types.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		
		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
		
		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		/// <summary>
		/// A zero vector gives NaN components here, while Unity's normalized returns the zero
		/// vector for very short vectors.
		/// </summary>
		internal Vector3 normalized => this * (1f / (float)Math.Sqrt(Dot(this, this)));
		
		internal static float Dot (Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}
		
		internal static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
		
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp(t, 0f, 1f);
		}
		
		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		
		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
		
		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
		
		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}
	
	public static class Mathf {
		public static float Abs (float f) {
			return Math.Abs(f);
		}
		
		public static float Clamp (float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}
		
		public static float Repeat (float t, float length) {
			return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
		}
	}
	
	public struct Color {
		public float r, g, b, a;
		
		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		
		public static Color Lerp (Color a, Color b, float t) {
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}
	
	public struct Color32 {
		public byte r, g, b, a;
		
		public Color32 (byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		
		public static implicit operator Color (Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}
	
	/// <summary>
	/// Colours spread evenly from time 0 to time 1, white to white unless set.
	/// </summary>
	public class Gradient {
		/// <summary>
		/// Keys are plain colours at even spacing, unlike Unity, where each colour key carries its
		/// own time.
		/// </summary>
		public Color[] colorKeys = { new Color(1f, 1f, 1f, 1f), new Color(1f, 1f, 1f, 1f) };
		
		public Color Evaluate (float time) {
			float position = Mathf.Clamp(time, 0f, 1f) * (colorKeys.Length - 1);
			int i = Math.Min((int)position, colorKeys.Length - 2);
			return Color.Lerp(colorKeys[i], colorKeys[i + 1], position - i);
		}
	}
	
	public struct Rect {
		public float x, y, width, height;
		
		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
