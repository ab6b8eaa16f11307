/*
 * Defines a minimal eight-hull, four-shield enemy ship of five stock parts, with no intent logic
 * of its own.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(omitFromScreenshots = true)]
public class FakeCombatForCardRewards : AI
{
	public int aiCounter;

	public override string Name()
	{
		return "FakeCombat";
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "scrap"
		};
		// Wings sit at both ends with the second flipped, and the cockpit, cannon and missile bay
		// sit between them.
		return new Ship
		{
			x = 7,
			hull = 8,
			hullMax = 8,
			shieldMaxBase = 4,
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing
				},
				new Part
				{
					type = PType.cockpit
				},
				new Part
				{
					type = PType.cannon
				},
				new Part
				{
					type = PType.missiles
				},
				new Part
				{
					type = PType.wing,
					flip = true
				}
			}
		};
	}
}
