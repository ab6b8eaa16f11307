using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using FMOD;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using Interlocked = System.Threading.Interlocked;
using Math = System.Math;

[Newtonsoft.Json.JsonConverter(typeof(BColorJsonConverter))]
public struct Color {
	public double r, g, b, a;

	public Color(double r, double g, double b, double a = 1) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public override int GetHashCode() {
		return HashCode.Combine(r, g, b, a);
	}

	/// <summary>
	/// Packed as ARGB. For example 0x80FF0000 gives a≈0.502, r=1, g=0, b=0.
	/// </summary>
	public Color(uint v) {
		a = ((v >> 24) & 255) / 255.0;
		r = ((v >> 16) & 255) / 255.0;
		g = ((v >> 8) & 255) / 255.0;
		b = ((v) & 255) / 255.0;
	}

	public Color(string str) {
		// technically differs from instances of this color, where if just 6 hexes are given, the first two are taken instead of the alpha
		// however the palette colors Other odd colors and this constructor are the only places where 6 length will ever be used so
		// w/e it's close enough and saves me rewriting like 100 json files
		// (the color constructor is being updated for short hexes)
		var parsed = uint.Parse(str, NumberStyles.HexNumber);
		// "FF8000" gives r=1, g≈0.502, b=0 and a=1. Eight digits put the first two in alpha.
		a = str.Length > 6 ? ((parsed >> 24) & 255) / 255.0 : 1;
		r = ((parsed >> 16) & 255) / 255.0;
		g = ((parsed >> 8) & 255) / 255.0;
		b = ((parsed) & 255) / 255.0;
	}

	public static Color operator *(Color a, Color b)
		=> new Color(a.r * b.r, a.g * b.g, a.b * b.b, a.a * b.a);

	public static Color operator +(Color a, Color b)
		=> new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);

	/// <summary>
	/// Steps are evenly spaced and n is clamped to 0..1. With 3 steps and n=0.75, index 1 and u=0.5
	/// give the midpoint of steps[1] and steps[2]. The list needs at least two entries for n
	/// strictly inside 0..1.
	/// </summary>
	public static Color Gradient(List<Color> steps, double n) {
		int maxIndex = steps.Count - 1;
		if (n <= 0) return steps[0];
		if (n >= 1) return steps[maxIndex];
		var index = (int)Math.Floor(n * maxIndex);
		var u = n * maxIndex % 1;
		return Lerp(steps[index], steps[index + 1], u);
	}

	public Color gain(double n) {
		return new Color(r * n, g * n, b * n, a);
	}

	public Color fadeAlpha(double v) {
		return new Color(r, g, b, a * v);
	}

	public Microsoft.Xna.Framework.Color ToMgColor() {
		return new Microsoft.Xna.Framework.Color((float)r, (float)g, (float)b, (float)a);
	}

	public static Color Lerp(Color a, Color b, double n) {
		var rev = 1 - n;
		return new Color(a.r * rev + b.r * n,
			a.g * rev + b.g * n,
			a.b * rev + b.b * n,
			a.a * rev + b.a * n
		);
	}

	/// <summary>
	/// Alpha resets to 1 here and in maximize. All-zero RGB returns unchanged.
	/// </summary>
	public Color normalize() {
		double dist = Math.Sqrt(r * r + g * g + b * b);
		if (dist == 0) return this;
		return new Color(r / dist, g / dist, b / dist);
	}

	/// <summary>
	/// Scales so the largest channel is 1, e.g. (0.2, 0.4, 0.1) becomes (0.5, 1, 0.25).
	/// </summary>
	public Color maximize() {
		double dist = Math.Max(r, Math.Max(g, b));
		if (dist == 0) return this;
		return new Color(r / dist, g / dist, b / dist);
	}

	public Color addClarityBright() {
		return Color.Lerp(Colors.white, this.maximize(), 0.5);
	}

	/// <summary>
	/// Each channel is truncated, then clamped to 0..255.
	/// </summary>
	public uint ToInt() {
		return (uint)(Mutil.Clamp((int)(a * 255), 0, 255) << 24 |
			Mutil.Clamp((int)(r * 255), 0, 255) << 16 |
			Mutil.Clamp((int)(g * 255), 0, 255) << 8 |
			Mutil.Clamp((int)(b * 255), 0, 255));
	}

	public override string ToString() {
		// Uppercase hex zero padded to eight digits, e.g. opaque red is "FFFF0000".
		return ToInt().ToString("X8");
	}
}

public class BColorJsonConverter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		// We serialize as a string
		return true;
	}

	[SuppressMessage("Usage", "SAPUT_NEW_EXPR_DISCARD:Discarded new expression, cost not impactful")]
	public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
	{
		writer.WriteValue(value?.ToString());
	}

	public override bool CanRead => true;

	public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
	{
		// A non-string token, such as JSON null, reads as null.
		if (reader.Value is not string s) 
			return null;
		// We trust our sources - sorry
		return new Color(s);
	}
}
