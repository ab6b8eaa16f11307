/*
 * Sets up the dreadnought fight. BuildShipForSelf lays out the ship and character, and
 * OnCombatStart picks the backdrop. Each turn, PickNextIntent works out one move, then passes
 * aiCounter to MoveSet along with three decision builders and increments the counter afterward.
 * Each intent's fromX matches the index of a part of the matching kind.
 */
using System.Collections.Generic;

/// <summary>
/// Boss of the lawless zone: the pirate dreadnought, a twelve-part ship. It rotates between a
/// cannon broadside, a missile salvo with a shield, and a heavy-missile strike while jamming the
/// player's hand. It keeps its centre near the player's.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class PirateBoss : AI
{
	/// <summary>
	/// Starts at zero and rises by one on every PickNextIntent call.
	/// </summary>
	public int aiCounter;

	public override string Name() => "The Dreadnought";

	public override Song? GetSong(State s) => Song.Boss;

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGRedGiant();
	}

	public override Ship BuildShipForSelf(State s)
	{
		// hull and hullMax take the same value, so the ship starts at full hull: 36 with harder
		// bosses, 30 otherwise.
		int hull = s.GetHarderBosses() ? 36 : 30;
		character = new Character { type = "pirateBoss" };
		// By index, 2, 4 and 7 are the broadside cannons, 3, 8 and 9 the missile bays, and 5 and 6
		// the cockpits that shield and hand out the jam card.
		return new()
		{
			x = 3, hull = hull, hullMax = hull, shieldMaxBase = 12,
			ai = this,
			chassisUnder = "chassis_pirate_boss",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_pirate" },
				new() { type = PType.wing, skin = "wing_lawless" },
				new() { type = PType.cannon, skin = "cannon_lawless" },
				new() { type = PType.missiles, skin = "missiles_apollo", damageModifier = PDamMod.weak },
				new() { type = PType.cannon, skin = "cannon_drone" },
				new() { type = PType.cockpit, skin = "cockpit_lawlessGiant" },
				new() { type = PType.cockpit, skin = "cockpit_lawlessGiant", flip = true },
				new() { type = PType.cannon, skin = "cannon_lawless" },
				new() { type = PType.missiles, skin = "missiles_apollo", stunnable = true },
				new() { type = PType.missiles, skin = "missiles_lawless", stunnable = true },
				new() { type = PType.wing, skin = "wing_lawless", flip = true },
				new() { type = PType.wing, skin = "wing_pirate", flip = true }
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Moves two columns toward lining its centre up with the player's centre.
		int diff = s.ship.x + s.ship.parts.Count / 2 - (ownShip.x + ownShip.parts.Count / 2);
		// Part counts are halved with integer division: a player at x 5 with 3 parts has centre 6,
		// and this ship at x 3 with 12 parts has centre 9, so diff is -3 and clamps to -2.
		List<CardAction> move = AIHelpers.Move(System.Math.Clamp(diff, -2, 2));
		// The move is computed once, and all three builders share that same list.
		return MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = move,
			intents = new()
			{
				new IntentAttack { damage = 2, fromX = 2, fast = true },
				new IntentAttack { damage = 2, fromX = 4, fast = true },
				new IntentAttack { damage = 2, fromX = 7, fast = true }
			}
		}, () => new EnemyDecision
		{
			actions = move,
			intents = new()
			{
				new IntentMissile { fromX = 3 },
				new IntentStatus { status = Status.shield, amount = 4, targetSelf = true, fromX = 5 },
				new IntentMissile { fromX = 8 },
				new IntentMissile { fromX = 9 }
			}
		}, () => new EnemyDecision
		{
			actions = move,
			intents = new()
			{
				new IntentMissile { fromX = 3, missileType = MissileType.heavy },
				new IntentGiveCard { card = new TrashUnplayable(), destination = CardDestination.Hand, fromX = 6 },
				new IntentAttack { damage = 3, fromX = 4 },
				new IntentMissile { fromX = 9, missileType = MissileType.heavy }
			}
		});
	}
}
