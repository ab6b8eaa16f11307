using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The first zone's easy fight: the CICADA drone without the tutorial script. It lines its cannon
/// up with the player and fires, and every other turn charges powerdrive behind a shield.
/// </summary>
[AIMeta(homeZone = typeof(MapFirst))]
public class LightFighter : AI
{
	public int aiCounter;

	public override string Name() => "CCD-19 \"CICADA\" Drone";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "scrap" };
		return new()
		{
			x = 7, hull = 8, hullMax = 8, shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_cicada",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_cicada" },
				new() { type = PType.cannon, skin = "cannon_cicada" },
				new() { type = PType.cockpit, skin = "cockpit_cicada" },
				new() { type = PType.missiles },
				new() { type = PType.wing, skin = "wing_cicada", flip = true }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla { midgroundArt = MidgroundArt.JaggedRocks, showPlanets = false };
	}

	/// <summary>
	/// The cannon shows the charged skin while powerdrive is up, as on the other CICADA drones.
	/// </summary>
	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		if (ownShip.Get(Status.powerdrive) <= 0)
			return;
		foreach (Part part in ownShip.parts.Where(p => p.type == PType.cannon))
			part.skin = "cannon_cicada_charged";
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			// Harder enemies shoot twice.
			intents = new() { new IntentAttack { damage = 1, fromX = 1, multiHit = s.GetHarderEnemies() ? 2 : 1 } }
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new()
			{
				new IntentAttack { damage = 1, fromX = 1 },
				new IntentStatus { status = Status.shield, amount = 2, targetSelf = true, fromX = 2 },
				new IntentStatus { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = 3 }
			}
		});
}
