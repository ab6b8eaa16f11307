/*
 * Defines the repair-kit drone. It draws a sprite mirrored according to its column and gives off
 * blue particles while it is rendered. When destroyed, it heals 2 to the side recorded in
 * wasPlayer.
 */
using System.Collections.Generic;

public class RepairKit : StuffBase
{
	/// <summary>
	/// Carries the fractional particle count from frame to frame.
	/// </summary>
	private double particlesToEmit;

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> list = new List<Tooltip>
		{
			new TTGlossary(MKGlossary("repairKit"))
		};
		if (bubbleShield)
		{
			list.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return list;
	}

	public override Spr? GetIcon()
	{
		return Spr.icons_repairKit;
	}

	public override string GetDialogueTag()
	{
		return "repairKit";
	}

	public override double GetWiggleAmount()
	{
		return 1.0;
	}

	public override double GetWiggleRate()
	{
		return 1.0;
	}

	public override void Render(G g, Vec v)
	{
		Vec offset = GetOffset(g, doRound: false);
		DrawWithHilight(g, Spr.drones_repairKit, v + offset, Mutil.Rand((double)(float)x + 0.1) > 0.5, false);
		// Emits about 20 particles per second at any frame rate. For example, with dt 0.03 it adds
		// 0.6 per frame, so one particle comes out roughly every other frame.
		particlesToEmit += g.dt * 20.0;
		while (particlesToEmit >= 1.0)
		{
			PFX.combatAdd.Add(new Particle
			{
				color = new Color(0.1, 0.3, 1.0),
				pos = new Vec((double)(float)x * 16.0 + 1.0, v.y - 24.0) + offset + new Vec(7.5, 7.5) + Mutil.RandVel().normalized() * 6.0,
				vel = Mutil.RandVel() * 20.0,
				lifetime = 1.0,
				size = 2.0 + Mutil.NextRand() * 3.0,
				dragCoef = 1.0
			});
			particlesToEmit--;
		}
	}

	public override List<CardAction> GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
	{
		return new List<CardAction>
		{
			new AHeal
			{
				healAmount = 2,
				targetPlayer = wasPlayer
			}
		};
	}
}
