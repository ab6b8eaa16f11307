/*
 * Three test opponents built on the same AI hooks. BuildShipForSelf sets the pilot character and
 * returns the ship layout, OnCombatStart adjusts the fight once it exists, and PickNextIntent
 * builds a fresh movement-plus-intent decision each turn without reading any turn counter. One
 * fills the field with asteroids. One pairs a sparse crystal hull with a binary-star modifier and
 * starting powerdrive. One lines up one intent per part so that missile, spawn, attack and status
 * intents sit side by side.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(
    omitFromScreenshots = true
)]
public class TestAsteroids : AI
{
	public override string Name() => "Soggins is Lost In Space";
	
	public override Ship BuildShipForSelf(State s)
	{
		// The character field is assigned as a side effect before the ship is returned, so the
		// pilot is set whenever this builder runs.
		character = new Character { type = "soggins" };
		// The fromX values in PickNextIntent index into this parts list: index 1 is the cockpit
		// and index 3 is the missile bay.
		return new Ship()
		{
			x = 8,
			hull = 8,
			hullMax = 8,
			shieldMaxBase = 3,
			ai = this,
			parts = new()
			{
				new Part { type = PType.wing },
				new Part { type = PType.cockpit },
				new Part { type = PType.cannon },
				new Part { type = PType.missiles },
				new Part { type = PType.wing, flip = true },
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla
        {
			midgroundArt = MidgroundArt.Asteroids
		};
		// Each column from -30 through 59 is tested once and gets an asteroid when the rngAi draw
		// is below 0.9. The layout therefore depends on the state of that random stream.
		var asteroidChance = 0.9;
		for (var i = -30; i < 60; i++)
		{
			// stuff is keyed by the same value as the asteroid's x. Each i is visited once, so the
			// loop adds no duplicate keys.
			if (s.rngAi.Next() < asteroidChance)
				c.stuff.Add(i, new Asteroid { x = i });
		}
	}
	
	/// <summary>
	/// Each turn the AI aims with aimCannonFirst and then declares missiles from columns 1 and 3.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) => new()
	{
		actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99, aimCannonFirst: true),
		intents = new List<Intent>()
		{
			new IntentMissile { fromX = 1 },
			new IntentMissile { fromX = 3 },
		}
	};
}

[AIMeta(
    omitFromScreenshots = true
)]
public class TestEmptySpaceGuy : AI
{
    public int aiCounter = 0;
    /// <summary>
    /// Amount of powerdrive added to otherShip in OnCombatStart. Nothing else in this class reads
    /// it.
    /// </summary>
    public int initialPowerdrive = 1;
    
	public override string Name() => "Soggins Why Did You Do This";
	
	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "soggins" };
		// Nine parts with cannons at indices 0, 5 and 7 and empty slots between them. The cannon
		// at 0 is armored and the one at 7 is weak, while chassisUnder is the string "none".
		return new Ship()
		{
			x = 7,
			hull = 20,
			hullMax = 20,
			shieldMaxBase = 25,
			ai = this,
			chassisUnder = "none",
			parts = new()
			{
				new Part { type = PType.cannon, skin = "crystal_0", damageModifier = PDamMod.armor },
				new Part { type = PType.empty },
				new Part { type = PType.empty },
				new Part { type = PType.empty },
				new Part { type = PType.empty },
				new Part { type = PType.cannon, skin = "crystal_1" },
				new Part { type = PType.empty },
				new Part { type = PType.cannon, skin = "crystal_2", damageModifier = PDamMod.weak },
				new Part { type = PType.empty },
			}
		};
	}
	
	/// <summary>
	/// Every fight against this AI gets a new MBinaryStar modifier.
	/// </summary>
	public override FightModifier GetModifier(State s, Combat c) => new MBinaryStar();
	
	public override void OnCombatStart(State s, Combat c)
	{
        // Add is used rather than assignment, so any powerdrive otherShip already holds rises by
        // initialPowerdrive.
        c.otherShip.Add(Status.powerdrive, initialPowerdrive);
	}

	
	/// <summary>
	/// The 2 passed to MoveToAimAt matches the single attack's fromX of 2.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) => new()
	{
		actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 99, aimCannonFirst: true),
		intents = new()
		{
			new IntentAttack { damage = 1, fromX = 2 },
		}
	};
}

[AIMeta(
    omitFromScreenshots = true
)]
public class TestMissileVariety : AI
{
    public override string Name() => "Soggins At It Again";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "soggins" };
		// Twenty-one parts: scout wings at indices 0 and 20 and missile bays at 1 through 19. The
		// 21 intents below, fromX 0 through 20, therefore each sit on a distinct part.
		return new Ship()
		{
			x = -1,
			hull = 10,
			hullMax = 10,
			shieldMaxBase = 0,
			ai = this,
			parts = new()
			{
				new Part { type = PType.wing, skin = "wing_scout" },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.missiles },
				new Part { type = PType.wing, skin = "wing_scout", flip = true },
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// Modifiers are assigned here because both ships exist only once combat starts. s.ship
		// must have at least 3 parts and otherShip at least 5, or indexing throws.
		s.ship.parts[0].damageModifier = PDamMod.weak;
		s.ship.parts[1].damageModifier = PDamMod.armor;
		s.ship.parts[2].damageModifier = PDamMod.brittle;
		
		c.otherShip.parts[0].damageModifier = PDamMod.weak;
		c.otherShip.parts[1].damageModifier = PDamMod.armor;
		c.otherShip.parts[2].damageModifier = PDamMod.brittle;
		// Parts 3 and 4 become stunnable, and part 4 is also brittle.
		c.otherShip.parts[3].stunnable = true;
		c.otherShip.parts[4].damageModifier = PDamMod.brittle;
		c.otherShip.parts[4].stunnable = true;
		
        // A single asteroid at column 13, stored under a key equal to its x.
        c.stuff.Add(13, new Asteroid { x = 13 });
	}
	
	/// <summary>
	/// The 8 passed to MoveToAimAt matches the upgraded attack drone's column. The drones at
	/// columns 9 and 10 have targetPlayer false, while the other spawns aim at the player.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) => new()
	{
		actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 8, 99, aimCannonFirst: true),
		intents = new()
		{
            new IntentMissile { fromX = 0, missileType = MissileType.normal },
            new IntentMissile { fromX = 1, missileType = MissileType.heavy },
            new IntentMissile { fromX = 2, missileType = MissileType.corrode },
            new IntentMissile { fromX = 3, missileType = MissileType.seeker },
            new IntentMissile { fromX = 4, missileType = MissileType.breacher },
            new IntentSpawn { fromX = 5, thing = new SpaceMine { targetPlayer = true } },
            new IntentSpawn { fromX = 6, thing = new SpaceMine { targetPlayer = true } },
            new IntentSpawn { fromX = 7, thing = new AttackDrone { targetPlayer = true } },
            new IntentSpawn { fromX = 8, thing = new AttackDrone { targetPlayer = true, upgraded = true } },
            new IntentSpawn { fromX = 9, thing = new ShieldDrone { targetPlayer = false, bubbleShield = true } },
            new IntentSpawn { fromX = 10, thing = new AttackDrone { targetPlayer = false, upgraded = true } },
            new IntentAttack { fromX = 11, damage = 1 },
            new IntentAttack { fromX = 12, damage = 2 },
            new IntentAttack { fromX = 13, damage = 3 },
            new IntentAttack { fromX = 14, damage = 10 },
            new IntentAttack { fromX = 15, damage = 22 },
            new IntentAttack { fromX = 16, damage = 1, multiHit = 2, },
            new IntentAttack { fromX = 17, damage = 2, multiHit = 3, },
            new IntentStatus { fromX = 18, status = Status.corrode, targetSelf = true, amount = 1 },
            new IntentGiveCard { fromX = 19, card = new CannonColorless() },
            new IntentStatus { fromX = 20, status = Status.shield, targetSelf = true, amount = 2 },
		}
	};
}
