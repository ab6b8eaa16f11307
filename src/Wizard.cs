using System.Collections.Generic;

/// <summary>
/// A spellcaster ship: seeker missiles that home in on the player, a curse card slipped into the
/// player's discard, and wards of temporary shield. Elite of the magic zone, a normal fight in the
/// first zone's weird mode.
/// </summary>
[AIMeta(homeZone = typeof(MapMagic))]
public class Wizard : AI
{
	public int aiCounter;

	public override string Name() => "Wizard";

	public override Song? GetSong(State s) => Song.Elite;

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "wizard" };
		return new()
		{
			x = 7, hull = 16, hullMax = 16, shieldMaxBase = 6,
			ai = this,
			chassisUnder = "chassis_wizard",
			parts = new()
			{
				new() { type = PType.wing },
				new() { type = PType.missiles },
				new() { type = PType.cockpit, damageModifier = PDamMod.brittle },
				new() { type = PType.cannon },
				new() { type = PType.wing, flip = true }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGWizard();
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
			intents = new()
			{
				new IntentMissile { fromX = 1, missileType = MissileType.seeker },
				new IntentStatus { status = Status.tempShield, amount = 3, targetSelf = true, fromX = 2 },
				new IntentAttack { damage = 1, fromX = 3 }
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
			intents = new()
			{
				new IntentGiveCard { card = new TrashUnplayable(), destination = CardDestination.Discard, fromX = 2 },
				new IntentAttack { damage = 2, fromX = 3 }
			}
		}, () => new EnemyDecision
		{
			intents = new()
			{
				new IntentMissile { fromX = 1, missileType = MissileType.seeker },
				new IntentStatus { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = 2 },
				new IntentAttack { damage = 1, fromX = 3, multiHit = 2 }
			}
		});
}
