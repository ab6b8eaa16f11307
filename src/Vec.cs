/*
 * Two-dimensional double vector with arithmetic, rotation, equality, conversion to a MonoGame
 * Vector2, and a text form that VecTypeConverter parses back. partToWorldSpace maps a cell of a w
 * by h grid through an optional horizontal flip and quarter turns, keeping the result in
 * nonnegative coordinates.
 */
using System;
using System.ComponentModel;
using System.Globalization;

using Pos = System.Int32;
using Microsoft.Xna.Framework;

[TypeConverter(typeof(VecTypeConverter))]
public struct Vec: IEquatable<Vec>
{
	public double x;
	public double y;

	public static readonly Vec Zero = new Vec();
	public static readonly Vec One = new Vec(1, 1);

	public Vec(double x = 0, double y = 0)
	{
		this.x = x;
		this.y = y;
	}

	public static Vec operator +(Vec a, Vec b) => new Vec(a.x + b.x, a.y + b.y);
	public static Vec operator -(Vec a, Vec b) => new Vec(a.x - b.x, a.y - b.y);
	public static Vec operator -(Vec a) => new Vec(-a.x, -a.y);

	public static Vec operator *(Vec a, double n) => new Vec(a.x * n, a.y * n);
	public static Vec operator *(double n, Vec a) => new Vec(a.x * n, a.y * n);
	public static Vec operator /(Vec a, double n) => new Vec(a.x / n, a.y / n);
	
	public static Vec operator *(Vec a, Vec b) => new Vec(a.x * b.x, a.y * b.y);	
	public static Vec operator /(Vec a, Vec b) => new Vec(a.x / b.x, a.y / b.y);	



	public Vec rotate(double rads) => new Vec(x*Math.Cos(rads) - y*Math.Sin(rads),
											  x*Math.Sin(rads) + y*Math.Cos(rads));

	/// <summary>
	/// Rounding gives whole results despite floating error: (1, 0) with n 1 becomes (0, 1) rather
	/// than (6e-17, 1).
	/// </summary>
	public Vec rotateInt(int n)
	{
		double rads = n * (Math.PI / 2);
		return new Vec(
			Math.Round(x*Math.Cos(rads) - y*Math.Sin(rads)), 
			Math.Round(x*Math.Sin(rads) + y*Math.Cos(rads))
		);
	}

	public Microsoft.Xna.Framework.Vector2 ToMgVec() => new Microsoft.Xna.Framework.Vector2((float)this.x, (float)this.y);

	public override int GetHashCode() => this.x.GetHashCode() ^ this.y.GetHashCode();
	public bool Equals(Vec v) => this.x == v.x && this.y == v.y;
	public override bool Equals(object? o) => o is Vec v && this.x == v.x && this.y == v.y;
	public static bool operator ==(Vec a, Vec b) => a.x == b.x && a.y == b.y;
	public static bool operator !=(Vec a, Vec b) => a.x != b.x || a.y != b.y;
	
	
	public double len() => Math.Sqrt(x * x + y * y);
	/// <summary>
	/// A zero vector has length 0, so both components come out NaN.
	/// </summary>
	public Vec normalized() => this / len();

	public Vec partToWorldSpace(int w, int h, int rot, bool flip)
	{
		Vec v = new Vec(flip ? w - 1 - x : x, y);
		Vec r = v.rotateInt(rot);

		// Adjustment - these don't give the same results to ensure shapes are still as the user expects
		Vec adjustment = new Vec(w, h).rotateInt(rot);
		// Rotating (w, h) shows which axes turned negative, and the shift moves cells back to
		// start at 0. Example: w 3, h 2, rot 1 gives adjustment (-2, 3), so cell (0, 1) rotates to
		// (-1, 0) and shifts to (0, 0).
		if (adjustment.x < 0)
			r.x += Math.Abs(adjustment.x) - 1;
		if (adjustment.y < 0)
			r.y += Math.Abs(adjustment.y) - 1;

		return r;
	}

	public Vec floor() => new Vec(Math.Floor(x), Math.Floor(y));
	public Vec round() => new Vec(Math.Round(x), Math.Round(y));

	public static Vec Lerp(Vec a, Vec b, double n) => a * (1 - n) + b * n;
	
	public static Vec FromAngle(double angle) => new Vec(Math.Cos(angle), Math.Sin(angle));
	public static double Dot(Vec a, Vec b) => a.x * b.x + a.y * b.y;

	/// <summary>
	/// Invariant culture keeps the decimal point a period, so the comma stays the only separator
	/// that FromString looks for.
	/// </summary>
	public override string ToString() => $"({x.ToString(CultureInfo.InvariantCulture)}, {y.ToString(CultureInfo.InvariantCulture)})";

	/// <summary>
	/// Expects exactly the ToString layout "(x, y)". x runs from index 1 up to the comma, and y
	/// starts two characters after the comma, past the space, and stops before the closing
	/// parenthesis. Example: "(3, -1.5)" has its comma at 2, giving "3" and "-1.5".
	/// </summary>
	public static Vec FromString(string str)
	{
		var commaIndex = str.IndexOf(',');
		var end = commaIndex-1;
		var start = commaIndex + 2;

		var x_str = str.AsSpan(1, end);
		var y_str = str.AsSpan(start, str.Length - 1 - start);

		return new Vec(
			double.Parse(x_str, NumberStyles.Any, CultureInfo.InvariantCulture), 
			double.Parse(y_str, NumberStyles.Any, CultureInfo.InvariantCulture)
		);
	}
}
