using System.Collections.Generic;

/// <summary>
/// Lawless-zone fighter whose spear-wing shots puncture the hull: each hit adds an Oxygen Leak
/// card (costs the player energy when drawn) to the draw pile. Alternates that with a missile and
/// a shield turn.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class OxygenLeakGuy : AI
{
	public int aiCounter;

	public override string Name() => "Spike Jr";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "oxygenguy" };
		return new()
		{
			x = 8, hull = 14, hullMax = 14, shieldMaxBase = 6,
			ai = this,
			chassisUnder = "chassis_spike",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_spear" },
				new() { type = PType.missiles, skin = "missiles_lawless" },
				new() { type = PType.empty, skin = "scaffolding" },
				new() { type = PType.cockpit, skin = "cockpit_bubble" },
				new() { type = PType.empty, skin = "scaffolding" },
				new() { type = PType.wing, skin = "wing_spear", flip = true }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla { midgroundArt = MidgroundArt.ScrapField, showPlanets = false };
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 0),
			intents = new()
			{
				new IntentAttack { fromX = 0, damage = 2, cardOnHit = new OxygenLeak(), destination = CardDestination.Deck },
				new IntentAttack { fromX = 5, damage = 2, cardOnHit = new OxygenLeak(), destination = CardDestination.Deck }
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new()
			{
				new IntentMissile { fromX = 1, missileType = MissileType.normal },
				new IntentStatus { status = Status.shield, amount = 3, targetSelf = true, fromX = 3 }
			}
		});
}
