using System.Collections.Generic;

/// <summary>
/// Boss of the magic zone: a dragon that breathes fire (attacks that heat the player) while
/// shielding, rakes with both claws, then powers up. The dragon chassis is drawn over the parts.
/// </summary>
[AIMeta(homeZone = typeof(MapMagic))]
public class DragonBoss : AI
{
	public int aiCounter;

	public override string Name() => "Dragon";

	public override Song? GetSong(State s) => Song.Boss;

	public override Ship BuildShipForSelf(State s)
	{
		int hull = s.GetHarderBosses() ? 44 : 38;
		character = new Character { type = "dragon" };
		return new()
		{
			x = 5, hull = hull, hullMax = hull, shieldMaxBase = 10,
			ai = this,
			chassisOver = "chassis_dragon_over",
			parts = new()
			{
				new() { type = PType.wing },
				new() { type = PType.cannon },
				new() { type = PType.empty },
				new() { type = PType.cannon },
				new() { type = PType.cockpit, damageModifier = PDamMod.weak },
				new() { type = PType.empty },
				new() { type = PType.cannon },
				new() { type = PType.wing, flip = true }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGFantasyBoss();
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			// Fire breath from the mouth.
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
			intents = new()
			{
				new IntentAttack { damage = 2, fromX = 3, multiHit = 2, status = Status.heat, statusAmount = 2 },
				new IntentStatus { status = Status.shield, amount = 4, targetSelf = true, fromX = 4 }
			}
		}, () => new EnemyDecision
		{
			// Both claws.
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 4),
			intents = new()
			{
				new IntentAttack { damage = 3, fromX = 1 },
				new IntentAttack { damage = 3, fromX = 6 }
			}
		}, () => new EnemyDecision
		{
			intents = new()
			{
				new IntentStatus { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = 4 },
				new IntentAttack { damage = 1, fromX = 1 },
				new IntentAttack { damage = 1, fromX = 3 },
				new IntentAttack { damage = 1, fromX = 6 }
			}
		});
}
