using System.Collections.Generic;

/// <summary>
/// Lawless-zone missile boat: three missile bays side by side. The opening turn adds a heavy
/// missile and shots from both wings; after that it launches three plain missiles a turn, every
/// third turn with a shield instead of the middle missile.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class WideMissiler : AI
{
	public int aiCounter;

	public override string Name() => "DX-3 \"Missiler\"";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "wolf" };
		return new()
		{
			x = 8, hull = 20, hullMax = 20, shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_wide",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_lawless" },
				new() { type = PType.missiles, skin = "missiles_lawless" },
				new() { type = PType.missiles, skin = "missiles_lawless" },
				new() { type = PType.missiles, skin = "missiles_lawless" },
				new() { type = PType.cockpit, skin = "cockpit_lawless" },
				new() { type = PType.wing, skin = "wing_lawless", flip = true }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla { midgroundArt = MidgroundArt.ScrapField, showPlanets = false };
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		List<CardAction> aim = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2);
		if (aiCounter++ == 0)
			return new EnemyDecision
			{
				actions = aim,
				intents = new()
				{
					new IntentAttack { fromX = 0, damage = 1 },
					new IntentMissile { fromX = 1 },
					new IntentMissile { fromX = 2, missileType = MissileType.heavy },
					new IntentMissile { fromX = 3 },
					new IntentAttack { fromX = 5, damage = 1 }
				}
			};
		// Every third turn the middle bay is swapped for a shield.
		return new EnemyDecision
		{
			actions = aim,
			intents = new()
			{
				new IntentMissile { fromX = 1 },
				aiCounter % 3 == 0 ? (Intent)new IntentStatus { status = Status.shield, amount = 3, targetSelf = true, fromX = 4 } : new IntentMissile { fromX = 2 },
				new IntentMissile { fromX = 3 }
			}
		};
	}
}
