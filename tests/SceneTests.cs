/*
 * Drives the scene end to end. Each test loads the scene and feeds Player text commands one by one
 * through Run: touches, drags, tilts, waits and component messages. The assertions then read the
 * resulting transforms, materials, UI controls and Engine.labels. Timed checks rest on Time.time
 * and the scene's 30 fps target, so their expectations can be worked out as numbers. Orbit and
 * Degrees convert between angles and camera positions on a radius-10 circle about the origin.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, each through the example's scene and commands, played on the engine stand-in.
/// </summary>
public class SceneTests {
	
	/// <summary>
	/// xUnit builds a new instance for every test, so every test loads the scene before it runs.
	/// </summary>
	public SceneTests () {
		Player.Load();
	}
	
	static void Run (params string[] lines) {
		foreach(string line in lines) Player.Run(line);
	}
	
	static T Get<T> (string name) {
		return Engine.Find(name).GetComponent<T>();
	}
	
	static Transform Camera => Engine.Find("Camera").transform;
	
	/// <summary>
	/// Each axis is checked on its own against the tolerance, so the allowed error is a box, not a
	/// sphere.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual, float tolerance = 0.05f) {
		Assert.True(Math.Abs(expected.x - actual.x) < tolerance && Math.Abs(expected.y - actual.y) < tolerance && Math.Abs(expected.z - actual.z) < tolerance, "expected " + expected + ", got " + actual);
	}
	
	/// <summary>
	/// The camera position at the given angle on a radius-10 circle in the XZ plane: 0° gives (0,
	/// 0, -10) and 90° gives (-10, 0, 0).
	/// </summary>
	static Vector3 Orbit (float degrees) {
		double radians = degrees * Math.PI / 180.0;
		return new Vector3((float)(-10 * Math.Sin(radians)), 0f, (float)(-10 * Math.Cos(radians)));
	}
	
	/// <summary>
	/// Inverse of Orbit: (0, 0, -10) maps to 0° and (-10, 0, 0) to 90°, with results between -180
	/// and 180.
	/// </summary>
	static float Degrees (Vector3 position) {
		return (float)(Math.Atan2(-position.x, -position.z) * 180.0 / Math.PI);
	}
	
	static HSBColor Tint (Material material) {
		return HSBColor.FromColor(material.GetColor("_TintColor"));
	}
	
	[Fact]
	public void HeldTouchMovesAttractorsReleaseHidesDustDisableResets () {
		Run("down 540 960");
		// A touch at 540, 960 should put the attractors and the dust attractor 4 units along the
		// camera's view.
		Vector3 underTouch = Camera.position + Camera.forward * 4f;
		AttractorController controller = Get<AttractorController>("Background");
		foreach(Transform attractor in controller.attractors.Append(controller.dustAttractor)) Near(underTouch, attractor.position);
		Run("drag 270 0");
		// Dragging 270 pixels right moves the pointer to 810, 960, and the second attractor must
		// follow it at depth 4.
		Near(UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(810f, 960f, 4f)), controller.attractors[1].position);
		Run("up");
		// Release hides the dust attractor, and disabling the controller returns both attractors
		// to the origin.
		Assert.False(controller.dustAttractor.gameObject.activeSelf);
		Run("send Background AttractorController enabled false");
		Near(Vector3.zero, controller.attractors[0].position);
		Near(Vector3.zero, controller.attractors[1].position);
	}
	
	[Fact]
	public void CameraAutoOrbitsAboutUpFromItsStartOnEachEnable () {
		Run("wait 9");
		// The camera turns 10° per second of Time.time about the up axis, so at about 9 s it sits
		// near 90°, at about (-10, 0, 0).
		Near(Orbit(10f * Time.time), Camera.position);
		// Forward is the unit vector toward the origin, which at radius 10 is the position times
		// -0.1.
		Near(Vector3.zero - Camera.position * 0.1f, Camera.forward);
		Run("send Camera CameraAuto enabled false", "send Camera CameraAuto enabled true");
		// Re-enabling restarts from the start angle, and one frame at 10° a second and 30 fps adds
		// 1/3°.
		Near(Orbit(10f / 30f), Camera.position);
	}
	
	[Fact]
	public void CameraSwipeDriftsThenDragChangesSpeedUpToMax () {
		Run("send Camera CameraAuto enabled false", "send Camera CameraSwipe enabled true");
		float start = Degrees(Camera.position);
		Run("wait 2");
		// Left alone, the swipe camera drifts about 10° a second, so 2 s gives 20° ±0.5.
		Assert.InRange(Degrees(Camera.position) - start, 19.5f, 20.5f);
		Run("down 540 960", "drag 300 0 10");
		float held = Degrees(Camera.position);
		Run("drag 300 0 30");
		// The second drag must turn the camera 15° ±0.1, which the test treats as the capped
		// speed.
		Assert.InRange(Degrees(Camera.position) - held, 14.9f, 15.1f);
	}
	
	[Fact]
	public void CameraOrbitTurnsOnBothAxesAndKeepsTurningAfterRelease () {
		Run("send Camera CameraAuto enabled false", "send Camera CameraOrbit enabled true");
		Run("down 540 960", "drag 60 60 10", "up");
		Vector3 released = Camera.position;
		// A diagonal drag must move the camera off both the X and the Y axis.
		Assert.True(Math.Abs(released.x) > 0.5f && Math.Abs(released.y) > 0.5f, "turned to " + released);
		Run("wait 1");
		// A second after release it has moved further on both axes with no input, yet it stays 10
		// ±0.05 from the origin.
		Assert.True(Math.Abs(Camera.position.x - released.x) > 0.1f && Math.Abs(Camera.position.y - released.y) > 0.1f, "still at " + Camera.position);
		Vector3 p = Camera.position;
		Assert.InRange(Math.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z), 9.95, 10.05);
	}
	
	[Fact]
	public void CameraParalaxEasesToTheTiltAndLooksAtTheOrigin () {
		Run("send Camera CameraAuto enabled false", "send Camera CameraParalax enabled true", "tilt 0.5 0.25 0", "wait 20");
		// A tilt of (0.5, 0.25) eases the camera, after 20 s, to the opposite offset (-0.5, -0.25)
		// at z -10.
		Near(new Vector3(-0.5f, -0.25f, -10f), Camera.position);
		Vector3 p = Camera.position;
		// Forward must be the normalised direction toward the origin within 0.001.
		Near(p * (-1f / (float)Math.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z)), Camera.forward, 0.001f);
	}
	
	[Fact]
	public void ManualColourSetsInvertedHueKeepingTheRestAndSwatchWhileShown () {
		ColorsController colors = Get<ColorsController>("Colors");
		HSBColor[] before = colors.materialsEnergyA.Select(Tint).ToArray();
		// With auto off, ColorLeft 0.25 sets hue 1 - 0.25 = 0.75 on every material in
		// materialsEnergyA. Saturation, brightness and alpha keep their earlier values.
		Run("send Colors ColorsController SetAutoLeft false", "send Colors ColorsController ColorLeft 0.25");
		for(int i = 0; i < before.Length; i++) {
			HSBColor after = Tint(colors.materialsEnergyA[i]);
			Assert.Equal(new[] { 0.75f, before[i].s, before[i].b, before[i].a }, new[] { after.h, after.s, after.b, after.a }, new Near());
		}
		// With precision 3, Assert.Equal compares the values rounded to three decimals.
		Assert.Equal(0.75f, HSBColor.FromColor(colors.imageColorLeft.color).h, 3);
		// With the Energy tab shown, ColorLeft 0.5 still retints the materials to hue 0.5, but the
		// swatch keeps 0.75.
		Run("send TabEnergy UITabController ActivateTab", "send Colors ColorsController ColorLeft 0.5");
		Assert.Equal(0.5f, Tint(colors.materialsEnergyA[1]).h, 3);
		Assert.Equal(0.75f, HSBColor.FromColor(colors.imageColorLeft.color).h, 3);
		// Fog 0.25 inverts to hue 0.75 on both the light and the camera background.
		Run("send Colors ColorsController ColorFog 0.25");
		Assert.Equal(0.75f, HSBColor.FromColor(colors.componentLight.color).h, 3);
		Assert.Equal(0.75f, HSBColor.FromColor(colors.componentCamera.backgroundColor).h, 3);
	}
	
	[Fact]
	public void AutoColourHueFollowsTimeOverDuration () {
		ColorsController colors = Get<ColorsController>("Colors");
		Run("wait 4");
		// Auto hue runs down from 1 over the duration, 10 s by default, so at about t = 4 the hue
		// is about 0.6.
		Assert.Equal(1f - Time.time / 10f, Tint(colors.materialsEnergyA[1]).h, 3);
		Run("send Colors ColorsController SetDurationLeft 20", "wait 3");
		// Once the duration is 20, the hue follows 1 - t / 20. At about t = 22 it has wrapped and
		// reads 1 - 2 / 20 = 0.9.
		Assert.Equal(1f - Time.time / 20f, Tint(colors.materialsEnergyA[0]).h, 3);
		Run("wait 15");
		Assert.Equal(1f - (Time.time - 20f) / 20f, Tint(colors.materialsEnergyA[0]).h, 3);
	}
	
	[Fact]
	public void SetDurationClampsToMinMaxAndShowsIt () {
		ColorsController colors = Get<ColorsController>("Colors");
		Run("send Colors ColorsController SetDurationLeft 90", "send Colors ColorsController SetDurationBokeh 2");
		// 90 clamps to the slider maximum 60 and 2 clamps to the minimum 5. The labels show whole
		// seconds followed by s.
		Assert.Equal(new[] { 60f, 60f, 5f, 60f }, new[] { colors.DurationLeft, colors.sliderDurationLeft.value, colors.sliderDurationLeft.minValue, colors.sliderDurationLeft.maxValue });
		Assert.Equal("60s", colors.textDurationLeft.text);
		Assert.Equal(5f, colors.sliderDurationBokeh.value);
		Assert.Equal("5s", colors.textDurationBokeh.text);
	}
	
	[Fact]
	public void ColorsDefaultValuesApplyAtStart () {
		ColorsController colors = Get<ColorsController>("Colors");
		Assert.Equal(new[] { true, true, false, false, false }, new[] { colors.AutoLeft, colors.AutoRight, colors.AutoFog, colors.AutoDust, colors.AutoBokeh });
		// Each Auto setting is mirrored by a pair of toggles, with On checked exactly when the
		// setting is enabled.
		Assert.Equal(new[] { true, true, false, false, false }, new[] { colors.toggleAutoLeftOn, colors.toggleAutoRightOn, colors.toggleAutoFogOn, colors.toggleAutoDustOn, colors.toggleAutoBokehOn }.Select(t => t.isOn));
		Assert.Equal(new[] { false, false, true, true, true }, new[] { colors.toggleAutoLeftOff, colors.toggleAutoRightOff, colors.toggleAutoFogOff, colors.toggleAutoDustOff, colors.toggleAutoBokehOff }.Select(t => t.isOn));
		// Default durations step by 5 s, from 10 for Left to 30 for Bokeh.
		Assert.Equal(new[] { 10f, 15f, 20f, 25f, 30f }, new[] { colors.sliderDurationLeft, colors.sliderDurationRight, colors.sliderDurationFog, colors.sliderDurationDust, colors.sliderDurationBokeh }.Select(s => s.value));
		Assert.Equal(new[] { "10s", "15s", "20s", "25s", "30s" }, new[] { colors.textDurationLeft, colors.textDurationRight, colors.textDurationFog, colors.textDurationDust, colors.textDurationBokeh }.Select(t => t.text));
	}
	
	[Fact]
	public void EachEnergySwitchTurnsOnlyItsOwnPack () {
		EnergyController energy = Get<EnergyController>("Energy");
		// Galaxy starts enabled, so turning any other type on must leave exactly that pack and
		// Galaxy active. The pack list is indexed by the enum value.
		foreach(EnergyType type in Enum.GetValues<EnergyType>().Where(t => t != EnergyType.Galaxy)) {
			Run("send Energy EnergyController " + type + "Enabled true");
			Assert.Equal(new[] { type.ToString(), "Galaxy" }.OrderBy(n => n), energy.energyPack.Where(p => p.activeSelf).Select(p => p.name).OrderBy(n => n));
			Run("send Energy EnergyController " + type + "Enabled false");
			Assert.False(energy.energyPack[(int)type].activeSelf);
		}
		Run("send Energy EnergyController GalaxyEnabled false");
		// Turning Galaxy off as well leaves no pack active, and SetEnergy then turns on both a
		// pack and its toggle.
		Assert.DoesNotContain(energy.energyPack, p => p.activeSelf);
		Run("send Energy EnergyController SetEnergy Aurora");
		Assert.True(energy.energyPack[(int)EnergyType.Aurora].activeSelf && energy.toggleEnergy[(int)EnergyType.Aurora].isOn);
	}
	
	[Fact]
	public void EmitterSwitchesTurnObjectsHayateChildrenAndRenderer () {
		EnergyController energy = Get<EnergyController>("Energy");
		GameObject first = energy.energyEmitterA[0];
		// Switching emitters A off deactivates all but the first. The first stays active while its
		// Hayate component and its children are turned off, and group B is untouched.
		Run("send Energy EnergyController EmitterAenabled false");
		Assert.True(first.activeSelf);
		Assert.DoesNotContain(energy.energyEmitterA.Skip(1), e => e.activeSelf);
		Assert.False(first.GetComponent<Hayate>().enabled);
		Assert.DoesNotContain(first.transform.Cast<Transform>(), t => t.gameObject.activeSelf);
		Assert.All(energy.energyEmitterB, e => Assert.True(e.activeSelf));
		// Switching A back on restores all of that. Switching B off hides every B emitter and, as
		// asserted, disables the first A emitter's particle renderer.
		Run("send Energy EnergyController EmitterAenabled true", "send Energy EnergyController EmitterBenabled false");
		Assert.All(energy.energyEmitterA, e => Assert.True(e.activeSelf));
		Assert.True(first.GetComponent<Hayate>().enabled);
		Assert.All(first.transform.Cast<Transform>(), t => Assert.True(t.gameObject.activeSelf));
		Assert.DoesNotContain(energy.energyEmitterB, e => e.activeSelf);
		Assert.False(first.GetComponent<ParticleSystemRenderer>().enabled);
	}
	
	[Fact]
	public void MorpheusShapeSetsMeshAndDropdown () {
		EnergyController energy = Get<EnergyController>("Energy");
		// Shape index 2 selects the Star mesh and syncs the dropdown and the property; the default
		// index 1 is Heart.
		Run("send Energy EnergyController SetMorpheusShape 2");
		Assert.Equal("Star", energy.meshFilterMorpheus.mesh.name);
		Assert.Equal(2, energy.dropdownMorpheusType.value);
		Assert.Equal(2, energy.MorpheusShape);
	}
	
	[Fact]
	public void EnergyDefaultValuesApplyAtStart () {
		EnergyController energy = Get<EnergyController>("Energy");
		Assert.Equal(new[] { "Galaxy" }, energy.energyPack.Where(p => p.activeSelf).Select(p => p.name));
		Assert.Equal(new[] { "ToggleGalaxy" }, energy.toggleEnergy.Where(t => t.isOn).Select(t => t.gameObject.name));
		Assert.Equal("Heart", energy.meshFilterMorpheus.mesh.name);
		Assert.Equal(1, energy.dropdownMorpheusType.value);
	}
	
	[Fact]
	public void FpsReadoutShowsRateAndAverageAndHidesOnRequest () {
		Run("wait 5");
		// After 5 s at 30 fps, the current and average readouts both show 30, in that label order.
		// Hiding the rate leaves only the average.
		Assert.Equal(new[] { "30 fps", "30 avg fps" }, Engine.labels);
		Run("send FPS FPSDisplay showFps false");
		Assert.Equal(new[] { "30 avg fps" }, Engine.labels);
	}
	
	[Fact]
	public void FrameRateLimiterClearsVsyncAndSetsTarget () {
		// These settings come from the scene load in the constructor alone, with no commands run.
		Assert.Equal(0, QualitySettings.vSyncCount);
		Assert.Equal(30, Application.targetFrameRate);
	}
	
	[Fact]
	public void TabsShowOnePaneAndHighlightOneTab () {
		UITabsManager tabs = Get<UITabsManager>("Settings");
		// The first pane and tab start selected, and the Camera tab is index 2.
		Assert.Equal(new[] { true, false, false }, tabs.panes.Select(p => p.activeSelf));
		Assert.Equal(new[] { true, false, false }, tabs.tabs.Select(t => t.color.Equals(tabs.selectedTabColor)));
		Run("send TabCamera UITabController ActivateTab");
		Assert.Equal(new[] { false, false, true }, tabs.panes.Select(p => p.activeSelf));
		Assert.Equal(new[] { false, false, true }, tabs.tabs.Select(t => t.color.Equals(tabs.selectedTabColor)));
	}
	
	[Fact]
	public void DropdownFixerLiftsTheOpenListToTheRoot () {
		Run("send TabEnergy UITabController ActivateTab", "click MorpheusDropdown");
		Transform list = Engine.Find("DropdownList").transform;
		// Opening the dropdown moves its list up to the Canvas at the root.
		Assert.Equal("Canvas", list.parent.gameObject.name);
		Assert.Same(Engine.Find("MorpheusDropdown").transform.root, list.parent);
		// A second click must leave exactly one list under the Canvas and none under the dropdown.
		Run("click MorpheusDropdown");
		Assert.Single(Engine.Find("Canvas").transform.Cast<Transform>(), t => t.gameObject.name == "DropdownList");
		Assert.Empty(Engine.Find("MorpheusDropdown").transform.Cast<Transform>());
	}
	
	[Fact]
	public void TextUpdaterFormatsSecondsAndSpeed () {
		Run("send TabCamera UITabController ActivateTab", "send TransitionSpeed UITextUpdater UpdateTransitionSpeed 2.6", "send CameraSpeed UITextUpdater UpdateCameraSpeed 1.25");
		// 2.6 rounds to whole seconds, giving 3s, and 1.25 rounds to one decimal, giving 1.3.
		Assert.Equal("3s", Get<Text>("TransitionSpeed").text);
		Assert.Equal("1.3", Get<Text>("CameraSpeed").text);
	}
	
	[Fact]
	public void OffsceneMovesAlongItsOwnBackAxis () {
		Transform offscene = Engine.Find("Offscene").transform;
		offscene.position = Vector3.zero;
		offscene.LookAt(new Vector3(1f, 0f, 0f));
		Run("wait 2");
		// Facing +X from the origin, it ends 2 s later at x = -10, moving backwards at 5 units a
		// second.
		Near(new Vector3(-10f, 0f, 0f), offscene.position);
	}
	
	/// <summary>
	/// Each nested subclass gets its own static Instance from the generic base.
	/// </summary>
	class Latest : Singleton<Latest> {
	}
	
	class Persistent : Singleton<Persistent> {
	}
	
	[Fact]
	public void SingletonLatestWinsUnlessPersistentKeepsTheFirst () {
		// Instance is static, so it keeps its value between tests unless it is cleared here.
		Latest.Instance = null;
		Persistent.Instance = null;
		Latest first = new GameObject("Latest1").AddComponent<Latest>();
		// Each 0.03 s wait lets about one frame run at 30 fps before the next step.
		Run("wait 0.03");
		Latest second = new GameObject("Latest2").AddComponent<Latest>();
		Run("wait 0.03");
		// Without persistence the latest instance wins, and the first one is not destroyed.
		Assert.Same(second, Latest.Instance);
		Assert.True(first);
		Persistent kept = new GameObject("Persistent1").AddComponent<Persistent>();
		kept.isPersistant = true;
		Run("wait 0.03");
		Persistent duplicate = new GameObject("Persistent2").AddComponent<Persistent>();
		duplicate.isPersistant = true;
		Run("wait 0.03");
		Assert.Same(kept, Persistent.Instance);
		// With isPersistant set, the first instance is kept. The duplicate is destroyed along with
		// its GameObject, so it compares false and Find no longer sees it.
		Assert.False(duplicate);
		Assert.Null(Engine.Find("Persistent2"));
		Assert.NotNull(Engine.Find("Persistent1"));
	}
}
