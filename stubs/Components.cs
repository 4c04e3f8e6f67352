// Stand-in for the Unity engine, not the engine: camera, light, materials, meshes, GUI, input and
// the player settings that the scripts use. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Camera : Behaviour {
		const float FieldOfView = 60f;
		public Color backgroundColor;
		
		/// <summary>
		/// Returns the first running Camera whatever its tag, whereas Unity returns the first
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Engine.Running<Camera>().FirstOrDefault();
		
		/// <summary>
		/// Perspective unprojection: z units along the view, spread over the field of view.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float tan = (float)Math.Tan(FieldOfView * Math.PI / 360.0);
			float w = Screen.width, h = Screen.height;
			return transform.position + transform.forward * position.z
				+ transform.right * ((2f * position.x / w - 1f) * tan * w / h * position.z)
				+ transform.up * ((2f * position.y / h - 1f) * tan * position.z);
		}
	}
	
	public class Light : Behaviour {
		public Color color;
	}
	
	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		
		public Color GetColor (string name) {
			return colors.TryGetValue(name, out Color color) ? color : default;
		}
		
		public void SetColor (string name, Color color) {
			colors[name] = color;
		}
	}
	
	public class Mesh : Object {
	}
	
	public class MeshFilter : Component {
		public Mesh mesh;
	}
	
	public class ParticleSystemRenderer : Behaviour {
	}
	
	public class Canvas : Behaviour {
	}
	
	public enum TextAnchor { UpperLeft }
	
	public class GUIStyleState {
		public Color textColor;
	}
	
	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}
	
	public static class GUI {
		public static void Label (Rect position, string text, GUIStyle style) {
			// Only records the text in Engine.labels and ignores position and style, while Unity
			// draws the label.
			Engine.labels.Add(text);
		}
	}
	
	public class SerializeField : Attribute {
	}
	
	public static class Screen {
		public static int width, height;
	}
	
	public static class QualitySettings {
		public static int vSyncCount;
	}
	
	public static class Application {
		public static int targetFrameRate;
	}
	
	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}
	
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	
	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}
	
	public static class Input {
		public static Touch[] touches;
		public static Vector3 acceleration;
		public static int touchCount => touches.Length;
	}
}
