/// <summary>
/// Fills the screen border with gray smoke and occasional orange sparks in screen space.
/// </summary>
public class PlayerScreenDamage
{
	public static void OneShot()
	{
		Vec vec = G.screenSize;
		// The count is width plus a tenth of height, so 1280×720 gives 1352 puffs.
		for (int i = 0; (double)i < vec.x + vec.y * 0.1; i++)
		{
			Vec vec2 = Mutil.RandBox01();
			// Rounding one coordinate to 0 or 1 pins the point to a screen edge, then ±30 px
			// jitter scatters it. About one puff in ten also spawns a spark.
			if (Mutil.NextRand() < 0.5)
			{
				vec2.x = System.Math.Round(vec2.x);
			}
			else
			{
				vec2.y = System.Math.Round(vec2.y);
			}
			Vec pos = vec * vec2 + Mutil.RandVel() * 30.0;
			Vec vel = Mutil.RandVel() * 150.0;
			PFX.screenSpaceAdd.Add(new Particle
			{
				pos = pos,
				size = 32.0 * Mutil.NextRand(),
				vel = vel,
				color = new Color(0.2, 0.2, 0.2, 0.2),
				dragCoef = 15.0,
				lifetime = 0.5 + 1.0 * Mutil.NextRand(),
				gravity = 0.0
			});
			if (Mutil.NextRand() < 0.1)
			{
				Vec vel2 = Mutil.RandVel() * 150.0;
				PFX.screenSpaceAdd.Add(new Particle
				{
					pos = pos,
					size = 4.0,
					vel = vel2,
					color = new Color(1.0, 0.6, 0.2, 1.0),
					dragCoef = 1.0,
					lifetime = 0.5 + 0.5 * Mutil.NextRand(),
					gravity = 0.2
				});
			}
		}
	}
}
