/*
 * Builds a scene in code, attaching the project's scripts and filling their fields, then turns
 * each line of standard input into touches, tilts, clicks, member writes and played frames, or
 * into a printed summary of the scene. Load resets the shared engine state (objects, time and
 * input) and must run before any command, because commands find objects by the names Load gives
 * them. No script receives Awake, OnEnable or Start until Load's closing Engine.Frame, so every
 * field is set before any script code runs. Run catches each command's exception and prints it as
 * one error line, so a bad line never ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the scene in code, as a scene file would, and plays it frame by
/// frame on the engine stand-in, driven by commands read from standard input.
/// </summary>
public static class Player {
	
	/// <summary>
	/// Suffixes joined to prefixes such as textDuration, imageColor, sliderDuration, toggleAuto and
	/// Auto to name ColorsController members. Load writes these members and Show reads them by
	/// reflection, so a name that does not exist fails there with a NullReferenceException.
	/// </summary>
	static readonly string[] Colours = { "Left", "Right", "Fog", "Dust", "Bokeh" };
	static readonly Vector3 CameraStart = new Vector3(0f, 0f, -10f);
	
	static void Main () {
		// Covers formatting done without an explicit culture, such as Hsb's string.Format and the
		// floats joined into Show's lines, so output uses a dot as the decimal separator on any
		// machine.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Load();
		string line;
		while((line = Console.ReadLine()) != null) Run(line);
	}
	
	/// <summary>
	/// The GameObject registers itself with Engine when it is created, so Engine.Find sees it at
	/// once. Lookups return the first object with a given name, so the names used by commands and
	/// Show must stay unique.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null) {
		GameObject gameObject = new GameObject(name);
		if(parent != null) gameObject.transform.SetParent(parent.transform);
		return gameObject;
	}
	
	static Material Tint (float r, float g, float b) {
		Material material = new Material();
		material.SetColor("_TintColor", new Color(r, g, b, 0.8f));
		return material;
	}
	
	static object Get (object target, string member) {
		// A property wins over a field of the same name; with neither, GetField gives null and the
		// GetValue call throws NullReferenceException.
		PropertyInfo property = target.GetType().GetProperty(member);
		return property != null ? property.GetValue(target) : target.GetType().GetField(member).GetValue(target);
	}
	
	/// <summary>
	/// Builds the scene with every script attached and its fields filled, then plays the first frame.
	/// </summary>
	public static void Load () {
		// Reset also stops play, so while the scene is built no enabling, disabling, SetActive or
		// SetParent sends Awake, OnEnable or OnDisable. Calling Load again starts over at time 0
		// with no touch held.
		Engine.Reset();
		GameObject cameraObject = Make("Camera");
		cameraObject.transform.position = CameraStart;
		// From (0, 0, -10) toward the origin, LookAt gives forward (0, 0, 1), right (1, 0, 0) and
		// up (0, 1, 0), which are the axes a new transform already has.
		cameraObject.transform.LookAt(Vector3.zero);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.backgroundColor = new Color(0.1f, 0.2f, 0.6f, 1f);
		CameraAuto cameraAuto = cameraObject.AddComponent<CameraAuto>();
		cameraAuto.rotationSpeed = 10f;
		cameraAuto.oroginalPos = CameraStart;
		CameraSwipe cameraSwipe = cameraObject.AddComponent<CameraSwipe>();
		cameraSwipe.oroginalPos = CameraStart;
		cameraSwipe.sensitivity = 2f;
		cameraSwipe.acceleration = 1f;
		cameraSwipe.maxSpeed = 15f;
		cameraSwipe.decelerationRatio = 0.1f;
		cameraSwipe.accelerationRatio = 3f;
		// Of the camera scripts, only CameraAuto starts enabled. The other three get Awake on the
		// first frame but no OnEnable or Start until something enables them.
		cameraSwipe.enabled = false;
		cameraObject.AddComponent<CameraOrbit>().enabled = false;
		CameraParalax cameraParalax = cameraObject.AddComponent<CameraParalax>();
		cameraParalax.originalPos = CameraStart;
		cameraParalax.enabled = false;
		Light light = cameraObject.AddComponent<Light>();
		light.color = new Color(1f, 0.8f, 0.3f, 1f);
		
		AttractorController attractorController = Make("Background").AddComponent<AttractorController>();
		attractorController.attractors = new[] { Make("Attractor1").transform, Make("Attractor2").transform };
		attractorController.dustAttractor = Make("DustAttractor").transform;
		
		GameObject canvas = Make("Canvas");
		canvas.AddComponent<Canvas>();
		GameObject settings = Make("Settings", canvas);
		UITabsManager tabsManager = settings.AddComponent<UITabsManager>();
		string[] paneNames = { "Colors", "Energy", "Camera" };
		tabsManager.tabs = new Image[3];
		tabsManager.panes = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			GameObject tab = Make("Tab" + paneNames[i], settings);
			tabsManager.tabs[i] = tab.AddComponent<Image>();
			tabsManager.panes[i] = Make("Pane" + paneNames[i], settings);
			tabsManager.panes[i].AddComponent<Image>();
			UITabController tabController = tab.AddComponent<UITabController>();
			tabController.UITabsManager = tabsManager;
			tabController.pane = tabsManager.panes[i];
			tabController.tab = tabsManager.tabs[i];
		}
		
		GameObject colors = Make("Colors");
		ColorsController colorsController = colors.AddComponent<ColorsController>();
		colorsController.materialsEnergyA = new[] { Tint(1f, 0.2f, 0.2f), Tint(0.9f, 0.5f, 0.1f) };
		colorsController.materialsEnergyB = new[] { Tint(0.2f, 0.3f, 1f), Tint(0.6f, 0.1f, 0.9f) };
		colorsController.materialDust = Tint(0.2f, 1f, 0.4f);
		colorsController.materialBokeh = Tint(1f, 0.9f, 0.1f);
		colorsController.componentLight = light;
		colorsController.componentCamera = camera;
		foreach(string colour in Colours) {
			Set(colorsController, "textDuration" + colour, Make("TextDuration" + colour, tabsManager.panes[0]).AddComponent<Text>());
			Set(colorsController, "imageColor" + colour, Make("ImageColor" + colour, tabsManager.panes[0]).AddComponent<Image>());
			Set(colorsController, "sliderDuration" + colour, Make("SliderDuration" + colour, tabsManager.panes[0]).AddComponent<Slider>());
			Set(colorsController, "toggleAuto" + colour + "On", Make("ToggleAuto" + colour + "On", tabsManager.panes[0]).AddComponent<Toggle>());
			Set(colorsController, "toggleAuto" + colour + "Off", Make("ToggleAuto" + colour + "Off", tabsManager.panes[0]).AddComponent<Toggle>());
		}
		ColorsDefaultValues colorsDefaults = colors.AddComponent<ColorsDefaultValues>();
		colorsDefaults.colorsController = colorsController;
		colorsDefaults.autoColorLeft = true;
		colorsDefaults.autoColorRight = true;
		colorsDefaults.minMaxAutoDuration = new Vector2(5f, 60f);
		colorsDefaults.autoDurationLeft = 10f;
		colorsDefaults.autoDurationRight = 15f;
		colorsDefaults.autoDurationFog = 20f;
		colorsDefaults.autoDurationDust = 25f;
		colorsDefaults.autoDurationBokeh = 30f;
		
		GameObject energy = Make("Energy");
		EnergyController energyController = energy.AddComponent<EnergyController>();
		// The arrays are sized by the number of EnergyType values and indexed by (int)EnergyType,
		// which requires the enum's values to run 0, 1, 2 and so on with no gaps.
		int count = Enum.GetValues<EnergyType>().Length;
		energyController.energyPack = new GameObject[count];
		energyController.energyEmitterA = new GameObject[count];
		energyController.energyEmitterB = new GameObject[count];
		energyController.toggleEnergy = new Toggle[count];
		for(int i = 0; i < count; i++) {
			energyController.energyPack[i] = Make(((EnergyType)i).ToString());
			energyController.energyPack[i].SetActive(false);
			energyController.energyEmitterA[i] = Make("EmitterA" + i);
			energyController.energyEmitterB[i] = Make("EmitterB" + i);
			energyController.toggleEnergy[i] = Make("Toggle" + (EnergyType)i, tabsManager.panes[1]).AddComponent<Toggle>();
		}
		// Only EmitterA0 gets Hayate, a renderer and two children. Show reads both components from
		// it and throws NullReferenceException if either is removed.
		GameObject firstEmitter = energyController.energyEmitterA[0];
		firstEmitter.AddComponent<Hayate>();
		firstEmitter.AddComponent<ParticleSystemRenderer>();
		Make("EmitterA0Child1", firstEmitter);
		Make("EmitterA0Child2", firstEmitter);
		energyController.meshFilterMorpheus = energyController.energyPack[(int)EnergyType.Morpheus].AddComponent<MeshFilter>();
		// There is one Mesh per MorpheusShape, named after that shape, so the mesh name Show
		// prints tells which shape the filter holds. The filter starts with no mesh, which Show
		// prints as empty.
		energyController.meshesMorpheus = Enum.GetNames<MorpheusShape>().Select(shape => new Mesh { name = shape }).ToArray();
		GameObject dropdown = Make("MorpheusDropdown", tabsManager.panes[1]);
		energyController.dropdownMorpheusType = dropdown.AddComponent<Dropdown>();
		dropdown.AddComponent<UIDropdownFixer>();
		EnergyDefaultValues energyDefaults = energy.AddComponent<EnergyDefaultValues>();
		energyDefaults.energyController = energyController;
		energyDefaults.energyType = EnergyType.Galaxy;
		energyDefaults.morpheusShape = MorpheusShape.Heart;
		
		foreach(string name in new[] { "CameraSpeed", "TransitionSpeed" }) {
			GameObject text = Make(name, tabsManager.panes[2]);
			text.AddComponent<Text>();
			text.AddComponent<UITextUpdater>();
		}
		
		GameObject fps = Make("FPS");
		fps.AddComponent<FPSDisplay>();
		// Engine.Frame takes deltaTime as 1/Application.targetFrameRate when that is positive and
		// 1/60 otherwise, so whatever sets it changes how many frames a wait command plays.
		fps.AddComponent<FrameRateLimiter>().FPS = 30;
		Make("Offscene").AddComponent<offscene>().speed = new Vector3(0f, 0f, -5f);
		Engine.Frame();
	}
	
	static void Set (object target, string field, object value) {
		// A missing field gives null from GetField and a NullReferenceException here. Load runs
		// outside Run's catch, so that exception ends the program.
		target.GetType().GetField(field).SetValue(target, value);
	}
	
	/// <summary>
	/// Runs one command line, playing the frames it needs; a command that fails prints one error line.
	/// </summary>
	public static void Run (string line) {
		// Runs of spaces are dropped, so a blank line does nothing. A missing argument throws
		// IndexOutOfRangeException and a bad number throws FormatException; the catch below prints
		// both.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return;
		try {
			switch(words[0]) {
				case "down":
					// The touch is set before the pointer-down handlers and the frame, so that
					// frame's Update sees one touch in phase Began. Only running scripts get the
					// event, each with an empty PointerEventData.
					Input.touches = new[] { new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = TouchPhase.Began } };
					foreach(IPointerDownHandler handler in Engine.Running<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
					Engine.Frame();
					break;
				case "drag":
					// drag DX DY [N] plays N frames, one by default, moving the held touch by (DX,
					// DY) on each. For example, from (100, 200), drag 10 0 3 gives x values of
					// 110, 120 and 130, with delta (10, 0) on each frame.
					for(int i = 0; i < (words.Length > 3 ? int.Parse(words[3]) : 1); i++) {
						Touch touch = HeldTouch();
						touch.deltaPosition = new Vector2(Number(words[1]), Number(words[2]));
						touch.position = new Vector2(touch.position.x + touch.deltaPosition.x, touch.position.y + touch.deltaPosition.y);
						touch.phase = TouchPhase.Moved;
						Input.touches = new[] { touch };
						Engine.Frame();
					}
					break;
				case "up":
					// Throws from HeldTouch if no down came first. The Ended phase lasts one frame
					// with zero delta; after that the touches are emptied, so later frames see
					// touchCount 0.
					Touch ended = HeldTouch();
					ended.deltaPosition = new Vector2(0f, 0f);
					ended.phase = TouchPhase.Ended;
					Input.touches = new[] { ended };
					foreach(IPointerUpHandler handler in Engine.Running<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
					Engine.Frame();
					Input.touches = new Touch[0];
					break;
				case "tilt":
					Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
					break;
				case "wait":
					// Plays whole frames until the target time is reached; the 0.0001 slack keeps
					// rounding from adding an extra frame. At 60 frames a second, wait 0.5 plays
					// 30 frames; at 30 it plays 15; wait 0 plays none.
					float end = Time.time + Number(words[1]);
					while(Time.time < end - 0.0001f) Engine.Frame();
					break;
				case "send":
					Send(Find(words[1]), words[2], words[3], words.Length > 4 ? words[4] : null);
					Engine.Frame();
					break;
				case "click":
					GameObject clicked = Find(words[1]);
					// A Dropdown on the object opens its list first. Click handlers come from that
					// object only, whether enabled or not, whereas down and up reach every running
					// script in the scene.
					clicked.GetComponent<Dropdown>()?.Show();
					foreach(IPointerClickHandler handler in clicked.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(new PointerEventData());
					Engine.Frame();
					break;
				case "show":
					Show();
					break;
				default:
					throw new ArgumentException("unknown command " + words[0] + "; commands: down, drag, up, tilt, wait, send, click, show");
			}
		}
		catch(Exception e) {
			Console.WriteLine("error: " + e.Message);
		}
	}
	
	static float Number (string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
	
	static Touch HeldTouch () {
		if(Input.touchCount == 0) throw new InvalidOperationException("no touch is held; begin one with down X Y");
		// Touch is a struct, so this returns a copy; callers change it and write it back into
		// Input.touches.
		return Input.touches[0];
	}
	
	static GameObject Find (string name) {
		return Engine.Find(name) ?? throw new ArgumentException("no object " + name);
	}
	
	/// <summary>
	/// What a panel control's event does: sets a property or field, or calls a method, on one component.
	/// </summary>
	static void Send (GameObject target, string componentName, string member, string text) {
		// Matches the short class name, such as ColorsController; when two components have that
		// type, the first one added wins.
		Component component = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == componentName)
			?? throw new ArgumentException("no component " + componentName + " on " + target.name);
		Type type = component.GetType();
		// A property is tried before a field, and a field before a method. Every parameter of a
		// method gets the same text, converted to that parameter's type, and a method with no
		// parameters never reads the text. DoNotWrapExceptions lets a script's own exception
		// message reach Run's error line. An overloaded method name makes GetMethod throw
		// AmbiguousMatchException.
		PropertyInfo property = type.GetProperty(member);
		FieldInfo field = type.GetField(member);
		MethodInfo method = type.GetMethod(member);
		if(property != null) property.SetValue(component, Value(text, property.PropertyType));
		else if(field != null) field.SetValue(component, Value(text, field.FieldType));
		else if(method != null) method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Select(p => Value(text, p.ParameterType)).ToArray(), null);
		else throw new ArgumentException("no member " + member + " on " + componentName);
	}
	
	static object Value (string text, Type type) {
		if(text == null) throw new ArgumentException("a value of type " + type.Name + " is needed");
		// Enums take a member name or a number, as Enum.Parse does. Other types go through
		// Convert.ChangeType, so 0.25 becomes a float and true becomes a bool, while a type that
		// is not IConvertible, such as Vector3, throws InvalidCastException.
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}
	
	static string Hsb (Color color) {
		// Example: Color(1, 0.2, 0.2) prints h0.00 s0.80 b1.00.
		HSBColor hsb = HSBColor.FromColor(color);
		return string.Format("h{0:0.00} s{1:0.00} b{2:0.00}", hsb.h, hsb.s, hsb.b);
	}
	
	static string OnOff (bool value) {
		return value ? "on" : "off";
	}
	
	static string Names (IEnumerable<GameObject> objects) {
		string names = string.Join(" ", objects.Select(g => g.name));
		return names == "" ? "none" : names;
	}
	
	static T Find<T> (string name) {
		return Find(name).GetComponent<T>();
	}
	
	/// <summary>
	/// Prints the scene as a person would see it, a short line each.
	/// </summary>
	static void Show () {
		GameObject cameraObject = Find("Camera");
		// Only enabled MonoBehaviours are listed, so Camera and Light, which derive only from
		// Behaviour, never appear.
		Console.WriteLine("camera " + cameraObject.transform.position + " looking along " + cameraObject.transform.forward
			+ "; scripts on: " + string.Join(" ", cameraObject.GetComponents<MonoBehaviour>().Where(b => b.enabled).Select(b => b.GetType().Name)));
		AttractorController attractors = Find<AttractorController>("Background");
		Console.WriteLine("attractors " + string.Join(" ", attractors.attractors.Select(t => t.position)) + "; dust attractor "
			+ attractors.dustAttractor.position + (attractors.dustAttractor.gameObject.activeSelf ? " shown" : " hidden"));
		ColorsController colors = Find<ColorsController>("Colors");
		Console.WriteLine("colours: energyA " + Hsb(colors.materialsEnergyA[0].GetColor("_TintColor")) + ", energyB " + Hsb(colors.materialsEnergyB[0].GetColor("_TintColor"))
			+ ", dust " + Hsb(colors.materialDust.GetColor("_TintColor")) + ", bokeh " + Hsb(colors.materialBokeh.GetColor("_TintColor"))
			+ ", light " + Hsb(colors.componentLight.color) + ", background " + Hsb(colors.componentCamera.backgroundColor));
		Console.WriteLine("swatches: " + string.Join(", ", Colours.Select(c => c + " " + Hsb(((Image)Get(colors, "imageColor" + c)).color))));
		Console.WriteLine("auto: " + string.Join(", ", Colours.Select(c => c + " " + OnOff((bool)Get(colors, "Auto" + c))
			+ " (toggle On " + OnOff(((Toggle)Get(colors, "toggleAuto" + c + "On")).isOn) + ", Off " + OnOff(((Toggle)Get(colors, "toggleAuto" + c + "Off")).isOn) + ")")));
		Console.WriteLine("durations: " + string.Join(", ", Colours.Select(c => {
			Slider slider = (Slider)Get(colors, "sliderDuration" + c);
			return c + " " + ((Text)Get(colors, "textDuration" + c)).text + " (slider " + slider.value + " in " + slider.minValue + ".." + slider.maxValue + ")";
		})));
		EnergyController energy = Find<EnergyController>("Energy");
		Console.WriteLine("energy packs active: " + Names(energy.energyPack.Where(p => p.activeSelf))
			+ "; toggles on: " + Names(energy.toggleEnergy.Where(t => t.isOn).Select(t => t.gameObject)));
		GameObject firstEmitter = energy.energyEmitterA[0];
		Console.WriteLine("emitters: A " + energy.energyEmitterA.Count(e => e.activeSelf) + "/" + energy.energyEmitterA.Length + " active, Hayate " + OnOff(firstEmitter.GetComponent<Hayate>().enabled)
			+ ", children active: " + Names(firstEmitter.transform.Cast<Transform>().Select(t => t.gameObject).Where(g => g.activeSelf))
			+ "; B " + energy.energyEmitterB.Count(e => e.activeSelf) + "/" + energy.energyEmitterB.Length + " active; renderer " + OnOff(firstEmitter.GetComponent<ParticleSystemRenderer>().enabled));
		Console.WriteLine("morpheus mesh " + energy.meshFilterMorpheus.mesh?.name + ", dropdown value " + energy.dropdownMorpheusType.value);
		UITabsManager tabs = Find<UITabsManager>("Settings");
		Console.WriteLine("pane shown: " + Names(tabs.panes.Where(p => p.activeSelf)) + "; tabs: "
			+ string.Join(", ", tabs.tabs.Select(t => t.gameObject.name + (t.color.Equals(tabs.selectedTabColor) ? " selected" : " deselected"))));
		// Uses Engine.Find rather than Find, so a missing list prints closed instead of throwing.
		// Dropdown.Show creates this object when a dropdown is clicked while its list is closed.
		GameObject list = Engine.Find("DropdownList");
		Console.WriteLine("dropdown list: " + (list == null ? "closed" : "canvas under " + list.transform.parent.gameObject.name));
		Console.WriteLine("gui labels: " + string.Join(" | ", Engine.labels));
		Console.WriteLine("camera pane texts: CameraSpeed \"" + Find<Text>("CameraSpeed").text + "\", TransitionSpeed \"" + Find<Text>("TransitionSpeed").text + "\"");
		Console.WriteLine("offscene " + Find("Offscene").transform.position + "; targetFrameRate " + Application.targetFrameRate + ", vSyncCount " + QualitySettings.vSyncCount);
	}
}
