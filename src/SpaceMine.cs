/*
 * Defines the space mine in a small and a big variant. When the mine is destroyed, it makes a
 * blast at its column: 3 damage for the big mine and 2 for the small one. A screen shake and an
 * explosion effect go with the blast.
 */
using System.Collections.Generic;

public class SpaceMine : StuffBase
{
	public bool bigMine;

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> list = new List<Tooltip>
		{
			bigMine ? new TTGlossary(MKGlossary("spaceMineBig"), "3") : new TTGlossary(MKGlossary("spaceMine"), "2")
		};
		if (bubbleShield)
		{
			list.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return list;
	}

	public override Spr? GetIcon()
	{
		if (!bigMine)
		{
			return Spr.icons_spaceMineNarrow;
		}
		return Spr.icons_spaceMineBig;
	}

	public override string GetDialogueTag()
	{
		return "spaceMine";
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
		// Both flips come from Mutil.Rand seeded with the column, so a mine's orientation depends
		// only on x and does not change from frame to frame.
		DrawWithHilight(g, bigMine ? Spr.drones_spaceMineBig : Spr.drones_spaceMineNarrow, v + GetOffset(g, doRound: false), Mutil.Rand((double)(float)x + 0.1) > 0.5, Mutil.Rand((double)(float)x + 0.2) > 0.5);
	}

	public override List<CardAction> GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
	{
		return new List<CardAction>
		{
			new ASpaceMineAttack
			{
				hurtAmount = (bigMine ? 3 : 2),
				targetPlayer = wasPlayer,
				worldX = worldX
			}
		};
	}

	public override void DoDestroyedEffect(State s, Combat c)
	{
		s.AddShake(1.0);
		c.fx.Add(new DroneExplosion
		{
			pos = new Vec((double)(float)x * 16.0, 60.0) + new Vec(7.5, 4.0)
		});
	}
}
