/*
 * Three scripted opponents that stage a fixed scene in OnCombatStart. Each one queues destruction
 * of every card in the player's deck and resets the player's hull with a 99 heal followed by a set
 * hurt. Each also adjusts shield, energy or powerdrive and queues a small hand of chosen cards.
 * Their PickNextIntent methods pass a post-incremented aiCounter to AI.MoveSet. TrailerSet02 and
 * TrailerSet03 supply a single builder and so repeat one decision, while TrailerSet01 supplies
 * two.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(
    omitFromScreenshots = true
)]
public class TrailerSet02 : AI
{
    public int aiCounter;
    
	public override string Name() => "CCD-62 \"CICADA\" Drone Mk3";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "wasp" };
		return new Ship()
		{
			x = 6,
			hull = 20,
			hullMax = 20,
			shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_cicada3",
			parts = new()
			{
				new Part { type = PType.wing, skin = "wing_cicada3" },
				new Part { type = PType.cannon, skin = "cannon_cicada3" },
				new Part { type = PType.cockpit, skin = "cockpit_cicada3" },
				new Part { type = PType.cannon, skin = "cannon_cicada3" },
				new Part { type = PType.wing, skin = "wing_cicada3", flip = true },
			}
		};
	}
	
	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.JaggedRocks,
			showPlanets = false
		};
		// Destruction is queued per card rather than performed inside the loop, so s.deck is not
		// modified while it is being enumerated.
		foreach (var card in s.deck)
			c.QueueImmediate(new ADestroyCard { card = card });
		// The heal goes through QueueImmediate and the hurt through Queue. If the 99 heal fills
		// the hull to hullMax, the hurt of 4 then leaves the player at hullMax minus 4.
		c.QueueImmediate(new AHeal { targetPlayer = true, healAmount = 99 });
		c.Queue(new AHurt { targetPlayer = true, hurtAmount = 4 });
		// Five powerdrive go to the non-player side, queued immediately with a timer of 0.
		c.QueueImmediate(new AStatus { status = Status.powerdrive, statusAmount = 5, targetPlayer = false, timer = 0 });
		
		// Five cards are queued to the hand in this order: cannon, shield, cannon, BlockParty A,
		// shield.
		c.Queue(new AAddCard { card = new CannonColorless(), destination = CardDestination.Hand, amount = 1, timer = 0 });
		c.Queue(new AAddCard { card = new BigShield(), destination = CardDestination.Hand, amount = 1, timer = 0 });
		
		c.Queue(new AAddCard { card = new CannonColorless(), destination = CardDestination.Hand, amount = 1, timer = 0 });
		c.Queue(new AAddCard { card = new BlockParty { upgrade = Upgrade.A }, destination = CardDestination.Hand, amount = 1, timer = 0 });
		c.Queue(new AAddCard { card = new BigShield(), destination = CardDestination.Hand, amount = 1, timer = 0 });
	}
	
	/// <summary>
	/// Only one builder is supplied, so each turn declares the same two 1-damage attacks from the
	/// cannons at columns 1 and 3.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) =>
		AI.MoveSet(
			aiCounter++,
			() => new EnemyDecision
			{
				intents = new()
				{
					new IntentAttack() { damage = 1, fromX = 1 },
					new IntentAttack() { damage = 1, fromX = 3 },
				}
			}
		);
}

[AIMeta(
    omitFromScreenshots = true
)]
public class TrailerSet03 : AI
{
    public int aiCounter;
    
	public override string Name() => "Spike Jr";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "oxygenguy" };
		// Six parts: spear wings at 0 and 5 serve as the attack columns below, missiles sit at 1,
		// the cockpit at 3 and empty scaffolding at 2 and 4.
		return new Ship()
		{
			x = 8,
			hull = 14,
			hullMax = 14,
			shieldMaxBase = 6,
			ai = this,
			chassisUnder = "chassis_spike",
			parts = new()
			{
				new Part { type = PType.wing, skin = "wing_spear" },
				new Part { type = PType.missiles, skin = "missiles_lawless" },
				new Part { type = PType.empty, skin = "scaffolding" },
				new Part { type = PType.cockpit, skin = "cockpit_bubble" },
				new Part { type = PType.empty, skin = "scaffolding" },
				new Part { type = PType.wing, flip = true, skin = "wing_spear" },
			}
		};
	}
	
	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.ScrapField,
			showPlanets = false
		};
		foreach (var card in s.deck)
			c.QueueImmediate(new ADestroyCard { card = card });
		c.QueueImmediate(new AHeal { targetPlayer = true, healAmount = 99 });
		c.Queue(new AHurt { targetPlayer = true, hurtAmount = 6 });
		// The player's shield status is changed by -1, queued immediately.
		c.QueueImmediate(new AStatus { status = Status.shield, targetPlayer = true, statusAmount = -1 });
		
		c.Queue(new AAddCard { card = new DodgeColorless(), destination = CardDestination.Hand, amount = 1, timer = 0 });
		c.Queue(new AAddCard { card = new Scramble(), destination = CardDestination.Hand, amount = 1, timer = 0 });
		// Both the ship's base energy and the combat's current energy are set to 0.
		s.ship.baseEnergy = 0;
		c.energy = 0;
		// A heavy missile targeting the player is spawned at column 9 through the ordinary queue.
		c.Queue(new ASpawn { thing = new Missile { missileType = MissileType.heavy, targetPlayer = true, x = 9 } });
	}
	
	/// <summary>
	/// One builder only: each turn the AI aims, then attacks for 2 from columns 0 and 5 and fires a
	/// normal missile from column 1. Each attack carries an OxygenLeak card on hit.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) =>
		AI.MoveSet(
			aiCounter++,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99, aimCannonFirst: true),
				intents = new()
				{
					new IntentAttack() { fromX = 0, damage = 2, cardOnHit = new OxygenLeak() },
					new IntentMissile() { fromX = 1, missileType = MissileType.normal },
					new IntentAttack() { fromX = 5, damage = 2, cardOnHit = new OxygenLeak() },
				}
			}
		);
}

[AIMeta(
    omitFromScreenshots = true
)]
public class TrailerSet01 : AI
{
    public int aiCounter;
    
	public override string Name() => "STG-04 \"STAG\" Fighter";
	
	public override void OnCombatStart(State s, Combat c)
	{
		foreach (var card in s.deck)
			c.QueueImmediate(new ADestroyCard { card = card });
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.SpaceStation,
		};
		// The enemy shield status is changed by -5, the same size as its shieldMaxBase.
		c.QueueImmediate(new AStatus { status = Status.shield, statusAmount = -5, targetPlayer = false });
		c.QueueImmediate(new AHeal { targetPlayer = true, healAmount = 99 });
		// With a full heal first, this queued hurt of 7 leaves the player at hullMax minus 7.
		c.Queue(new AHurt { targetPlayer = true, hurtAmount = 7 });
		c.Queue(new AAddCard { card = new CannonColorless(), destination = CardDestination.Hand, amount = 1, timer = 0 });
		c.Queue(new AAddCard { card = new DrawCannon(), destination = CardDestination.Hand, amount = 1, timer = 0 });
		c.Queue(new AAddCard { card = new MultiShot { upgrade = Upgrade.A }, destination = CardDestination.Hand, amount = 1, timer = 0 });
		
		s.ship.baseEnergy = 1;
		c.energy = 1;
	}
	
	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "chunk" };
		// Hull starts at 5 of a 16 maximum. The missile bays at indices 2 and 4 carry the weak
		// modifier, and cannons sit at 1, 3 and 5.
		return new Ship()
		{
			x = 6,
			hull = 5,
			hullMax = 16,
			shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_stag",
			parts = new()
			{
				new Part { type = PType.wing, skin = "wing_stag" },
				new Part { type = PType.cannon, skin = "cannon_stag" },
				new Part { type = PType.missiles, skin = "missiles_stag", damageModifier = PDamMod.weak },
				new Part { type = PType.cannon, skin = "cannon_stag" },
				new Part { type = PType.missiles, skin = "missiles_stag", damageModifier = PDamMod.weak },
				new Part { type = PType.cannon, skin = "cannon_stag" },
				new Part { type = PType.wing, skin = "wing_stag", flip = true },
			}
		};
	}
	
	/// <summary>
	/// The counter selects between two turns. One aims and fires all three cannons at columns 1, 3
	/// and 5. The other fires only column 3 and adds 3 shield at the status origin.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) =>
		AI.MoveSet(
			aiCounter++,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3, 99, aimCannonFirst: true),
				intents = new()
				{
					new IntentAttack() { damage = 1, fromX = 1 },
					new IntentAttack() { damage = 1, fromX = 3 },
					new IntentAttack() { damage = 1, fromX = 5 },
				}
			},
			() => new EnemyDecision
			{
				intents = new()
				{
					new IntentAttack() { damage = 1, fromX = 3 },
					new IntentStatus { status = Status.shield, amount = 3, targetSelf = true, fromX = ownShip.GetStatusOrigin() },
				}
			}
		);
}
