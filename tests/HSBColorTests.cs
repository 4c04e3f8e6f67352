/*
 * Checks the static HSBColor conversions against worked colours in both directions and through a
 * round trip. Components are compared with the Near comparer, which accepts floats within 0.001.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class HSBColorTests {
	
	/// <summary>
	/// Red, green and blue give hues 0, 1/3 and 2/3 at full saturation and brightness. Mid grey
	/// gives saturation 0, hue 0 and brightness 0.5. Alpha 0.5 must come back unchanged both ways.
	/// </summary>
	[Theory]
	[InlineData(1f, 0f, 0f, 0f, 1f, 1f)]
	[InlineData(0f, 1f, 0f, 1f / 3f, 1f, 1f)]
	[InlineData(0f, 0f, 1f, 2f / 3f, 1f, 1f)]
	[InlineData(0.5f, 0.5f, 0.5f, 0f, 0f, 0.5f)]
	public void ConvertsKnownColoursBothWays (float r, float g, float b, float h, float s, float v) {
		HSBColor hsb = HSBColor.FromColor(new Color(r, g, b, 0.5f));
		Assert.Equal(new[] { h, s, v, 0.5f }, new[] { hsb.h, hsb.s, hsb.b, hsb.a }, new Near());
		Color back = HSBColor.ToColor(new HSBColor(h, s, v, 0.5f));
		Assert.Equal(new[] { r, g, b, 0.5f }, new[] { back.r, back.g, back.b, back.a }, new Near());
	}
	
	[Fact]
	public void RoundTripKeepsTheColourAndHueOneIsHueZero () {
		Color color = HSBColor.ToColor(HSBColor.FromColor(new Color(0.2f, 0.7f, 0.4f, 1f)));
		Assert.Equal(new[] { 0.2f, 0.7f, 0.4f }, new[] { color.r, color.g, color.b }, new Near());
		// Hue wraps, so 1 and 0 must give the same colour.
		Assert.Equal(HSBColor.ToColor(new HSBColor(0f, 1f, 1f, 1f)), HSBColor.ToColor(new HSBColor(1f, 1f, 1f, 1f)));
	}
}

public class Near : System.Collections.Generic.IEqualityComparer<float> {
	public bool Equals (float a, float b) {
		return System.Math.Abs(a - b) < 1e-3f;
	}
	
	/// <summary>
	/// Every value hashes alike, which keeps the rule that values Equals calls near have equal
	/// hashes.
	/// </summary>
	public int GetHashCode (float f) {
		return 0;
	}
}
