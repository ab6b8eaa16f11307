/// <summary>
/// One particle's state. Update holds it still while delay remains, then raises ageCoef by
/// dt/lifetime and moves it by velocity, eased toward dragVel and pulled by gravity.
/// </summary>
public class Particle
{
	public Vec pos;

	public Vec vel;

	public Vec dragVel;

	public double dragCoef;

	public double lifetime;

	public double ageCoef;

	public double delay;

	public double gravity;

	public Spr? sprite;

	public Color color = new Color(1.0, 1.0, 1.0, 1.0);

	public SizeMode sizeMode = SizeMode.Parabola;

	public double size = 1.0;

	public float rotation;

	public void Update(double dt)
	{
		delay -= dt;
		if (delay < 0.0)
		{
			delay = 0.0;
		}
		// A delay that runs out partway through a frame still gives that frame's full dt: delay
		// 0.01 with dt 0.016 clamps to 0, then ages and moves by 0.016.
		if (!(delay > 0.0))
		{
			ageCoef += dt / lifetime;
			pos += vel * dt;
			vel = Mutil.LerpDelta(vel, dragVel, dragCoef, dt);
			// Adds 400 * gravity to vel.y per unit of dt.
			vel += new Vec(0.0, 400.0) * gravity * dt;
		}
	}
}
