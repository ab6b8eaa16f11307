/*
 * An enemy ship for the lawless zone, with a row of nine parts. PickNextIntent passes aiCounter to
 * MoveSet to pick one of three turn plans. Each plan moves the ship with AIHelpers.MoveToAimAt on
 * column 4, the cockpit. It then declares shots only from the cannon columns.
 */
using System.Collections.Generic;

/// <summary>
/// Lawless-zone take on the wide cruiser: a row of six cannons around an armored cockpit. It aims
/// the cockpit at the player and rotates a full volley, a paired-missile turn and a heavy-missile
/// turn.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class WideCruiserAlt : AI
{
	/// <summary>
	/// Counts PickNextIntent calls. The post-increment hands MoveSet 0 on the first turn, so the
	/// plans start with the full volley.
	/// </summary>
	public int aiCounter;

	public override string Name() => "The Cannoneer";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "snoot" };
		// The list index is the column: wings at 0 and 8, cannons at 1–3 and 5–7, and the armored
		// cockpit at 4. That is why every intent uses a fromX from 1 to 7 and skips 4.
		return new()
		{
			x = 7, hull = 18, hullMax = 18, shieldMaxBase = 2,
			ai = this,
			chassisUnder = "chassis_wide",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_pirate" },
				new() { type = PType.cannon },
				new() { type = PType.cannon, skin = "cannon_lawless" },
				new() { type = PType.cannon },
				new() { type = PType.cockpit, damageModifier = PDamMod.armor },
				new() { type = PType.cannon },
				new() { type = PType.cannon, skin = "cannon_lawless" },
				new() { type = PType.cannon },
				new() { type = PType.wing, skin = "wing_pirate", flip = true }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla { midgroundArt = MidgroundArt.SpaceStation };
	}

	/// <summary>
	/// The full volley fires six fast shots worth 1+2+1+1+2+1 = 8 damage. The last plan fires heavy
	/// missiles from columns 3 and 5, on either side of the cockpit.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 4),
			intents = new()
			{
				new IntentAttack { damage = 1, fromX = 1, fast = true },
				new IntentAttack { damage = 2, fromX = 2, fast = true },
				new IntentAttack { damage = 1, fromX = 3, fast = true },
				new IntentAttack { damage = 1, fromX = 5, fast = true },
				new IntentAttack { damage = 2, fromX = 6, fast = true },
				new IntentAttack { damage = 1, fromX = 7, fast = true }
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 4),
			intents = new()
			{
				new IntentMissile { fromX = 2 },
				new IntentAttack { damage = 1, fromX = 3 },
				new IntentAttack { damage = 1, fromX = 5 },
				new IntentMissile { fromX = 6 }
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 4),
			intents = new()
			{
				new IntentAttack { damage = 1, fromX = 1 },
				new IntentMissile { fromX = 3, missileType = MissileType.heavy },
				new IntentMissile { fromX = 5, missileType = MissileType.heavy },
				new IntentAttack { damage = 1, fromX = 7 }
			}
		});
}
