using System.Collections.Generic;

/// <summary>
/// A knight who offers a duel mid-combat (Events.KnightCombatChoices through AKnightHonor).
/// In an honorable battle it spares the player's weak and brittle parts; if the player hits its own
/// weak cockpit anyway, the duel is broken: it powers up and goes for the player's weak points.
/// Turns alternate between sword missiles from both bays and a cannon shot.
/// </summary>
[AIMeta(homeZone = typeof(MapMagic))]
public class Knight : AI
{
	public int aiCounter;
	public bool thisBattleIsHonorable;
	public bool honorBroken;

	public override string Name() => "Halberd";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "knight" };
		return new()
		{
			x = 9, hull = 12, hullMax = 12, shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_lawless",
			parts = new()
			{
				new() { type = PType.missiles, skin = "missiles_lawless" },
				new() { type = PType.cannon, skin = "wing_knight" },
				new() { type = PType.cockpit, skin = "cockpit_knight", damageModifier = PDamMod.weak },
				new() { type = PType.wing, skin = "shield_knight", damageModifier = PDamMod.armor },
				new() { type = PType.missiles, skin = "missiles_lawless" }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGCastle();
		// The duel offer is a mid-combat dialogue, as for the other talking enemies.
		c.Queue(new ADelay { time = 0.0, timer = 0.3 });
		c.Queue(new AMidCombatDialogue { script = ".knight_midcombat" });
		c.Queue(new ADelay { time = 0.0, timer = 0.5 });
	}

	public override void OnHitByAttack(State s, Combat c, int worldX, AAttack attack)
	{
		PDamMod? mod = c.otherShip.GetPartAtWorldX(worldX)?.GetDamageModifier();
		if (thisBattleIsHonorable && (mod == PDamMod.weak || mod == PDamMod.brittle))
		{
			thisBattleIsHonorable = false;
			honorBroken = true;
			c.Queue(new AStatus { status = Status.powerdrive, statusAmount = 1, targetPlayer = false });
		}
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Honorable: avoid weak points. Broken duel: seek them. No duel: no preference.
		bool? weakPoints = thisBattleIsHonorable ? false : honorBroken ? true : null;
		return MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, attackWeakPoints: weakPoints),
			intents = new()
			{
				new IntentMissile { fromX = 0, missileType = MissileType.heavy, skin = "sword", dialogueTag = "knightSword" },
				new IntentMissile { fromX = 4, missileType = MissileType.heavy, skin = "sword", dialogueTag = "knightSword" }
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, attackWeakPoints: weakPoints),
			intents = new()
			{
				new IntentAttack { damage = 3, fromX = 1 },
				new IntentStatus { status = Status.shield, amount = 2, targetSelf = true, fromX = 2 }
			}
		});
	}
}
