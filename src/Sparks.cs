/*
 * Holds up to 200 short-lived sparks. Each one draws a brief flash, then a trail of up to three
 * additive pixels that scatter from its position and move along a four-stop color ramp as they
 * age. Render advances every spark by dt and draws it. It removes sparks older than maxAge only
 * after drawing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;

public class Sparks
{
	private const int MAX_SPARKS = 200;

	/// <summary>
	/// Starts at a color whose components are 2.0 and ends at black.
	/// </summary>
	private static List<Color> blackBody = new List<Color>
	{
		new Color(2.0, 2.0, 2.0, 1.0),
		new Color("fcf96c"),
		new Color("870400"),
		new Color(0.0, 0.0, 0.0, 1.0)
	};

	private static double maxAge = 1.0;

	private static Predicate<Spark> RemoveFilter = (Spark s) => s.age > maxAge;

	public List<Spark> sparks = new List<Spark>();

	public void Clear()
	{
		sparks.Clear();
	}

	public void CreateSpark(Spark spark)
	{
		// Sparks beyond MAX_SPARKS are dropped without any signal.
		if (sparks.Count < MAX_SPARKS)
		{
			sparks.Add(spark);
		}
	}

	/// <summary>
	/// x and y are fractions of bounds, so (0.5, 0.5) is its center. t sets the starting age, so a
	/// negative t delays both the flash and the trail until age passes 0.
	/// </summary>
	public void MakeSparkBounds(Rect bounds, double x, double y, double t)
	{
		CreateSpark(new Spark
		{
			pos = new Vec(bounds.x + bounds.w * x, bounds.y + bounds.h * y),
			age = t,
			seed = Mutil.NextRand()
		});
	}

	public void Render(double dt, Vec offset)
	{
		double num = 30.0;
		double num2 = 0.1;
		foreach (Spark spark in sparks)
		{
			spark.age += dt;
			if (spark.age > 0.0 && spark.age < 0.05)
			{
				CobaltCore.Draw.Sprite(Spr.effects_spark_flash, offset.x + spark.pos.x, offset.y + spark.pos.y, flipX: false, flipY: false, 0.0, null, new Vec(0.5, 0.5), new Vec(0.15, 0.15), null, new Color(2.0, 0.4, 0.4, 1.0), BlendState.Additive);
			}
			// The pixel count grows with age and is capped at 0.1 * 30 = 3. At age 0.05 the bound
			// is 1.5, so i takes the values 0 and 1.
			for (int i = 0; (double)i < Math.Min(spark.age, num2) * num; i++)
			{
				// Each pixel lags the spark by i/30 in age, and its scatter grows with that lagged
				// age raised to the power 0.3.
				double num3 = spark.age - (double)i / num;
				double num4 = (Mutil.Rand(spark.seed + (double)i) - 0.5) * 30.0;
				double y = (Mutil.Rand(spark.seed + (double)i + 0.1) - 0.5) * 30.0;
				CobaltCore.Draw.Rect(offset.x + (int)Math.Round(spark.pos.x + num4 * Math.Pow(num3, 0.3)), offset.y + (int)Math.Round(spark.pos.y + y * Math.Pow(num3, 0.3)), 1.0, 1.0, Color.Gradient(blackBody, num3 * 2.0), BlendState.Additive, null, null);
				// A 3x3 rect around the same pixel, sampled 0.2 further along the ramp.
				CobaltCore.Draw.Rect(offset.x + -1.0 + (int)Math.Round(spark.pos.x + num4 * Math.Pow(num3, 0.3)), offset.y + -1.0 + (int)Math.Round(spark.pos.y + y * Math.Pow(num3, 0.3)), 3.0, 3.0, Color.Gradient(blackBody, (num3 + 0.2) * 2.0), BlendState.Additive, null, null);
			}
		}
		sparks.RemoveAll(RemoveFilter);
	}
}
