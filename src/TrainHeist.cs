using System.Collections.Generic;

/// <summary>
/// Bandits robbing a train: the fight runs over the moving train (BGTrain), and the ship always
/// casts its shadow on the ground below (Ship.DrawBottomLayer). It rushes the player with cannon
/// fire, lobs missiles, and throws the loot it grabbed into the player's hand as junk.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class TrainHeist : AI
{
	public int aiCounter;

	public override string Name() => "Train Heist";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "bandit" };
		return new()
		{
			x = 6, hull = 16, hullMax = 16, shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_junker",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_junker" },
				new() { type = PType.cannon, skin = "cannon_junker" },
				new() { type = PType.cannon, skin = "cannon_junker" },
				new() { type = PType.missiles, skin = "missiles_junker" },
				new() { type = PType.cockpit, skin = "cockpit_junker" },
				new() { type = PType.wing, skin = "wing_junkerAlt", flip = true }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGTrain { clouds = true };
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, movesFast: true),
			intents = new()
			{
				new IntentAttack { damage = 2, fromX = 1 },
				new IntentAttack { damage = 2, fromX = 2 }
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
			intents = new()
			{
				new IntentMissile { fromX = 3 },
				new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Hand, fromX = 4 },
				new IntentAttack { damage = 1, fromX = 2 }
			}
		});
}
