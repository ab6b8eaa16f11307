/*
 * Defines several enemy AIs, each subclassing AI in the same way. BuildShipForSelf sets the pilot
 * character and returns a ship whose parts list fixes the layout. OnCombatStart swaps the
 * background, queues an opening status or adds one directly. PickNextIntent builds EnemyDecision
 * factories and passes them to the base MoveSet with either the AI random source or a per-instance
 * counter. Counters and flags are fields on the AI instance, so they persist across turns of one
 * fight and change once per PickNextIntent call. Several AIs also override Update to swap cannon
 * skins while powerdrive is active, and one moves invincibility between parts when hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

[AIMeta(omitFromScreenshots = true)]
public class TrailerSet11: AI
{
	/// <summary>
	/// Counts PickNextIntent calls. Because it is incremented before the test, the first call sees
	/// 1 and gets the opening salvo, and every later call gets the plain three-missile set.
	/// </summary>
	public int aiCounter = 0;

	public override string Name()
		=> "DX-3 \"Missiler\"";

	public override Ship BuildShipForSelf(State s)
	{
		// Assigns the AI's character as a side effect before the ship is returned; the ship's ai
		// field points back to this same instance.
		character = new Character() { type = "wolf" };
		return new()
		{
			x = 8,
			hull = 20,
			hullMax = 20,
			shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_wide",
			parts = new() {
					new Part() { type = PType.wing, skin = "wing_lawless" },
					new Part() { type = PType.missiles, skin = "missiles_lawless" },
					new Part() { type = PType.missiles, skin = "missiles_lawless" },
					new Part() { type = PType.missiles, skin = "missiles_lawless" },
					new Part() { type = PType.cockpit, skin = "cockpit_lawless" },
					new Part() { type = PType.wing, skin = "wing_lawless", flip = true },
				}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla { midgroundArt = MidgroundArt.ScrapField, showPlanets = false };
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		this.aiCounter++;
		// Opening turn: three missiles from offsets 1 to 3, the three missile parts, with the
		// middle one heavy, plus 1-damage shots from offsets 0 and 5. Each branch hands MoveSet a
		// single factory that aims offset 2 at the player ship.
		if (this.aiCounter == 1) return MoveSet(s.rngAi, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new() { new IntentAttack() { fromX = 0, damage = 1 }, new IntentMissile() { fromX = 1 }, new IntentMissile() { fromX = 2, missileType = MissileType.heavy }, new IntentMissile() { fromX = 3 }, new IntentAttack() { fromX = 5, damage = 1 } }
		});
		// Every call after the first lands here, with the same aim but no heavy missile and no
		// side shots.
		return MoveSet(s.rngAi, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new() { new IntentMissile() { fromX = 1 }, new IntentMissile() { fromX = 2 }, new IntentMissile() { fromX = 3 } }
		});
	}
}

[AIMeta(homeZone = typeof(MapFirst), omitFromScreenshots = true)]
public class ZTestEnvironmentTurn : AI
{
	/// <summary>
	/// True until the first PickNextIntent, which clears it so the two-option opener is offered
	/// exactly once per instance.
	/// </summary>
	public bool firstTurn = true;
	/// <summary>
	/// Raised by one each time the heavy-attack factory on later turns actually runs, so that
	/// attack deals 4, then 5, then 6.
	/// </summary>
	public int extraDamageCounter = 0;

	public override string Name()
		=> "Environment Fight Test";

	/// <summary>
	/// Draws one number from the AI random source and passes it to Mutil.Roll with weight and
	/// modifier pairs. The conveyor carries weight 0.9 against 0.2 or 0.1 for each other entry, so
	/// it has the largest share.
	/// </summary>
	public override FightModifier GetModifier(State s, Combat c)
		=> Mutil.Roll<FightModifier>(
			s.rngAi.Next(),
			(0.9, new MConveyor()),
			(0.2, new MSolarFlare()),
			(0.1, new MOneWall()),
			(0.1, new MWalls()),
			(0.2, new MMinefield()),
			(0.2, new MAsteroidField()),
			(0.2, new MSolarWind())
		);

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGNebulaLightning();
	}

	/// <summary>
	/// The ship's only cannon sits at index 1, which is why every attack below fires from fromX =
	/// 1.
	/// </summary>
	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "scrap" };
		return new()
		{
			x = 8,
			hull = 5,
			hullMax = 5,
			shieldMaxBase = 3,
			ai = this,
			chassisUnder = "chassis_gnat",
			parts = new() {
					new Part() { type = PType.wing, skin = "wing_scout" },
					new Part() { type = PType.cannon, skin = "cannon_gnat" },
					new Part() { type = PType.wing, skin = "wing_scout", flip = true }
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		if (this.firstTurn)
		{
			this.firstTurn = false;
			// Both opening options attack for 2 from the cannon and grant the ship one autododge:
			// left, tied to offset 0, or right, tied to offset 2.
			return MoveSet(s.rngAi, () => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
				intents = new() { new IntentAttack() { damage = 2, fromX = 1 }, new IntentStatus() { status = Status.autododgeLeft, targetSelf = true, amount = 1, fromX = 0 } }
			}, () => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
				intents = new() { new IntentAttack() { damage = 2, fromX = 1 }, new IntentStatus() { status = Status.autododgeRight, targetSelf = true, amount = 1, fromX = 2 } }
			});
		}
		// Later turns add a third, heavier option. The post-increment sits inside the lambda, so
		// the counter only advances when MoveSet invokes that factory, not on every turn.
		return MoveSet(s.rngAi, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new() { new IntentAttack() { damage = 4 + extraDamageCounter++, fromX = 1 } }
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new() { new IntentAttack() { damage = 2, fromX = 1 }, new IntentStatus() { status = Status.autododgeLeft, targetSelf = true, amount = 1, fromX = 0 } }
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new() { new IntentAttack() { damage = 2, fromX = 1 }, new IntentStatus() { status = Status.autododgeRight, targetSelf = true, amount = 1, fromX = 2 } }
		});
	}
}

[AIMeta(homeZone = typeof(MapFirst), omitFromScreenshots = true)]
public class ZTestInvincible : AI
{
	public int aiCounter = 0;
	/// <summary>
	/// Index of the part currently flagged invincible. It starts at 0 to match the first part,
	/// which is built with invincible = true.
	/// </summary>
	public int currentInvinciblePart = 0;

	public override string Name()
		=> "Invincible Guy";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "scrap" };
		// Part index plus the ship's x gives a part's world column, as AfterWasHit relies on.
		// Index 0 starts invincible, index 1 is weak and index 2 is armored, so the three
		// modifiers can be compared side by side.
		return new()
		{
			x = 7,
			hull = 8,
			hullMax = 8,
			shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_cicada",
			parts = new() {
					new Part() { type = PType.wing, skin = "wing_cicada", invincible = true },
					new Part() { type = PType.wing, skin = "wing_cicada", damageModifier = PDamMod.weak },
					new Part() { type = PType.wing, skin = "wing_cicada", damageModifier = PDamMod.armor },
					new Part() { type = PType.empty, skin = "scaffolding" },
					new Part() { type = PType.cockpit, skin = "cockpit_cicada" },
					new Part() { type = PType.cannon, skin = "cannon_cicada" },
					new Part() { type = PType.missiles },
					new Part() { type = PType.wing, skin = "wing_cicada", flip = true }
			}
		};
	}

	public override void AfterWasHit(State s, Combat c, Ship selfShip, int part)
	{
		// A hit on the part that is already invincible changes nothing. Otherwise the hit part is
		// made invincible and the previous one loses it, both as immediate actions. The stored
		// index is then updated so the next hit compares against the new part. Example: x = 7,
		// current 0, hit on part 5 queues worldX 12 on and worldX 7 off.
		if (this.currentInvinciblePart != part)
		{
			c.QueueImmediate(new AInvinciblePartToggle { worldX = selfShip.x + part, invincible = true });
			c.QueueImmediate(new AInvinciblePartToggle { worldX = selfShip.x + this.currentInvinciblePart, invincible = false });
			this.currentInvinciblePart = part;
		}
	}

	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		// While the ship has any powerdrive, every cannon part gets the charged skin. No branch
		// here restores the plain skin afterwards.
		if (ownShip.Get(Status.powerdrive) > 0)
			foreach (Part part in ownShip.parts.Where(p => p.type == PType.cannon))
				part.skin = "cannon_cicada_charged";
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// The post-incremented counter gives MoveSet 0, 1, 2 and so on across turns. The second
		// option has no movement actions, so the ship holds position while granting itself 1
		// powerdrive from two columns left of its status origin and 2 shield at the origin.
		return MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new() { new IntentAttack() { damage = 1, fromX = 2 } }
		}, () => new EnemyDecision
		{
			intents = new() { new IntentStatus() { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = ownShip.GetStatusOrigin() - 2 }, new IntentStatus() { status = Status.shield, amount = 2, targetSelf = true, fromX = ownShip.GetStatusOrigin() } },
		});
	}
}

[AIMeta(homeZone = typeof(MapFirst), omitFromScreenshots = true)]
public class ZTestModifiers : AI
{
	public int aiCounter = 0;

	public override string Name()
		=> "CCD-19 \"CICADA\" Drone";

	/// <summary>
	/// Every fight with this AI uses an ion storm; unlike the environment test there is no roll and
	/// no random draw.
	/// </summary>
	public override FightModifier GetModifier(State s, Combat c)
		=> new MIonStorm();

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "scrap" };
		// All five parts are armored; the cannon at index 2 is the column the single attack below
		// fires from.
		return new()
		{
			x = 7,
			hull = 8,
			hullMax = 8,
			shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_cicada",
			parts = new() {
					new Part() { type = PType.wing, skin = "wing_cicada", damageModifier = PDamMod.armor },
					new Part() { type = PType.cockpit, skin = "cockpit_cicada", damageModifier = PDamMod.armor },
					new Part() { type = PType.cannon, skin = "cannon_cicada", damageModifier = PDamMod.armor },
					new Part() { type = PType.missiles, damageModifier = PDamMod.armor },
					new Part() { type = PType.wing, skin = "wing_cicada", flip = true, damageModifier = PDamMod.armor }
			}
		};
	}

	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		// Same charged-skin swap as the invincible test ship, keyed to the cannon at index 2.
		if (ownShip.Get(Status.powerdrive) > 0)
			foreach (Part part in ownShip.parts.Where(p => p.type == PType.cannon))
				part.skin = "cannon_cicada_charged";
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Same two options as the invincible test AI, driven by this instance's own counter.
		return MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new() { new IntentAttack() { damage = 1, fromX = 2 } }
		}, () => new EnemyDecision
		{
			intents = new() {new IntentStatus() { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = ownShip.GetStatusOrigin() - 2 }, new IntentStatus() { status = Status.shield, amount = 2, targetSelf = true, fromX = ownShip.GetStatusOrigin() } },
		});
	}
}

[AIMeta(homeZone = typeof(MapLawless))]
public class BigDronePushGuyZ2: AI
{
	public int aiCounter = 0;
	public bool firstTurn = true;

	public override string Name()
		=> "WVL-03 \"WEEVIL\" Hub";
	
	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "scrap" };
		return new()
		{
			x = 7,
			hull = 15,
			hullMax = 15,
			shieldMaxBase = 12,
			ai = this,
			chassisUnder = "chassis_cicada",
			parts = new() {
					new Part() { type = PType.wing, skin = "wing_cicada3" },
					new Part() { type = PType.missiles, skin = "missiles_sandwich", damageModifier = PDamMod.armor },
					new Part() { type = PType.missiles, skin = "missiles_sandwich", damageModifier = PDamMod.armor},
					new Part() { type = PType.missiles, skin = "missiles_sandwich", damageModifier = PDamMod.armor},
					new Part() { type = PType.wing, skin = "wing_cicada3", flip = true }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// Queues 2 payback on this AI's own ship, marked targetPlayer false, as an immediate
		// action when combat starts.
		c.QueueImmediate(new AStatus { status = Status.payback, statusAmount = 2, targetPlayer = false } );
	}


		public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		if (ownShip.Get(Status.powerdrive) > 0)
			foreach (Part part in ownShip.parts.Where(p => p.type == PType.cannon))
				part.skin = "cannon_cicada_charged";
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{

		// Rebuilt on every call and captured by the factory below, so the spawn list reflects the
		// board at the moment intents are picked.
		List<Intent> intents = new();

		// c.stuff is keyed by world column. Each of the ship's five columns, x to x+4, that holds
		// nothing gets a spawn of a player-targeting attack drone from that offset. Example: x = 7
		// with an object already at 9 gives spawns from offsets 0, 1, 3 and 4. With every column
		// filled the list is empty and only the move remains.
		if (!c.stuff.ContainsKey(ownShip.x)) intents.Add(new IntentSpawn { fromX = 0, thing = new AttackDrone { targetPlayer = true, upgraded = false } }); 
		if (!c.stuff.ContainsKey(ownShip.x + 1)) intents.Add(new IntentSpawn { fromX = 1, thing = new AttackDrone { targetPlayer = true, upgraded = false } });
		if (!c.stuff.ContainsKey(ownShip.x + 2)) intents.Add(new IntentSpawn { fromX = 2, thing = new AttackDrone { targetPlayer = true, upgraded = false } });
		if (!c.stuff.ContainsKey(ownShip.x + 3)) intents.Add(new IntentSpawn { fromX = 3, thing = new AttackDrone { targetPlayer = true, upgraded = false } });
		if (!c.stuff.ContainsKey(ownShip.x + 4)) intents.Add(new IntentSpawn { fromX = 4, thing = new AttackDrone { targetPlayer = true, upgraded = false }});
		return MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = intents,
		});
	}
}

[AIMeta(homeZone = typeof(MapThree), omitFromScreenshots = true)]
public class BoatPirateGuy : AI
{
	public int aiCounter = 0;

	public override string Name()
		=> "Pirate Partset";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "birdie" };
		// Cannons sit at indices 2 and 4, the two columns both decisions fire from.
		return new()
		{
			x = 7,
			hull = 20,
			hullMax = 20,
			shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_boat",
			parts = new()
			{
					new Part() { type = PType.wing, skin = "wing_boat" },
					new Part() { type = PType.empty, skin = "scaffolding_boat" },
					new Part() { type = PType.cannon, skin = "cannon_boat" },
					new Part() { type = PType.cockpit, skin = "cockpit_boat" },
					new Part() { type = PType.cannon, skin = "cannon_boat" },
					new Part() { type = PType.empty, skin = "scaffolding_boat", flip = true },
					new Part() { type = PType.wing, skin = "wing_boat", flip = true }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// Jagged-rock scenery with planets hidden replaces the default background.
		c.bg = new BGVanilla { midgroundArt = MidgroundArt.JaggedRocks, showPlanets = false };
	}

	/// <summary>
	/// Both options aim offset 2 and fire 1 damage from each cannon. They differ only in the self
	/// buff from offset 5: 3 temp shield or 1 powerdrive.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new() { new IntentStatus() { status = Status.tempShield, amount = 3, targetSelf = true, fromX = 5 }, new IntentAttack() { damage = 1, fromX = 2 }, new IntentAttack() { damage = 1, fromX = 4 }  }
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new() { new IntentStatus() { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = 5 }, new IntentAttack() { damage = 1, fromX = 2 }, new IntentAttack() { damage = 1, fromX = 4 }}
		});
}

[AIMeta(homeZone = typeof(MapLawless), omitFromScreenshots = true)]
public class ForestBandit: AI
{
	public int aiCounter = 0;

	public override string Name()
		=> "Forest Bandit";

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGForest();
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "bandit" };
		// Cannons at indices 1, 3 and 5 alternate with weak missile bays at 2 and 4, between wings
		// at both ends.
		return new()
		{
			x = 6,
			hull = 16,
			hullMax = 16,
			shieldMaxBase = 5,
			ai = this,
			parts = new() {
					new Part() { type = PType.wing },
					new Part() { type = PType.cannon },
					new Part() { type = PType.missiles, damageModifier = PDamMod.weak },
					new Part() { type = PType.cannon },
					new Part() { type = PType.missiles, damageModifier = PDamMod.weak },
					new Part() { type = PType.cannon },
					new Part() { type = PType.wing, flip = true }
			}
		};
	}

	/// <summary>
	/// The first option aims offset 3, the middle cannon, and fires all three cannons. The second
	/// has no movement, fires only the middle cannon and adds 3 shield from the status origin.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
			intents = new() { new IntentAttack() { damage = 1, fromX = 1 }, new IntentAttack() { damage = 1, fromX = 3 }, new IntentAttack() { damage = 1, fromX = 5 } }
		}, () => new EnemyDecision
		{
			intents = new() { new IntentAttack() { damage = 1, fromX = 3 }, new IntentStatus() { status = Status.shield, amount = 3, targetSelf = true, fromX = ownShip.GetStatusOrigin() } },
		});
}

[AIMeta(omitFromScreenshots = true)]
public class Junker: AI
{
	public int aiCounter = 0;

	public override string Name()
		=> "Junker";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "sasha" };
		return new()
		{
			x = 7,
			hull = 10,
			hullMax = 10,
			shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_junker",
			parts = new() {
					new Part() { type = PType.wing, skin = "wing_junker" },
					new Part() { type = PType.cannon, skin = "cannon_junker" },
					new Part() { type = PType.cannon, skin = "cannon_junker" },
					new Part() { type = PType.missiles, skin = "missiles_junker" },
					new Part() { type = PType.cockpit, skin = "cockpit_junker" },
					new Part() { type = PType.wing, skin = "wing_junker", flip = true }
			}
		};
	}

	/// <summary>
	/// Powerdrive granted at combat start. As a public field it can be changed before the fight to
	/// alter that opening amount.
	/// </summary>
	public int initialPowerdrive = 1;
	public override void OnCombatStart(State s, Combat c)
	{
		// Adds the status straight to c.otherShip instead of queuing an AStatus action as the
		// payback AIs do.
		c.otherShip.Add(Status.powerdrive, this.initialPowerdrive);
	}

	/// <summary>
	/// Option one is a single 1-damage shot from cannon index 2. Option two fires the same shot
	/// while adding 1 powerdrive from offset 3 and 2 shield from offset 1.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new() { new IntentAttack() { damage = 1, fromX = 2 } }
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new() { new IntentStatus() { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = 3 }, new IntentAttack() { damage = 1, fromX = 2 }, new IntentStatus() { status = Status.shield, amount = 2, targetSelf = true, fromX = 1} },
		});
}


[AIMeta(homeZone = typeof(MapLawless), omitFromScreenshots = true)]
public class ZPaybackTest : AI
{
	public int aiCounter = 0;

	public override string Name()
		=> "Vengeance";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "scrap" };
		return new()
		{
			x = 7,
			hull = 8,
			hullMax = 8,
			shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_cicada",
			parts = new()
			{
					new Part() { type = PType.wing, skin = "wing_cicada", },
					new Part() { type = PType.missiles},
					new Part() { type = PType.missiles},
					new Part() { type = PType.missiles},
					new Part() { type = PType.cannon, skin = "cannon_cicada" },
					new Part() { type = PType.cockpit, skin = "cockpit_cicada" }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// Queues 1 payback on its own ship, half the amount the two larger payback ships queue.
		c.QueueImmediate(new AStatus { status = Status.payback, statusAmount = 1, targetPlayer = false });
	}

	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		if (ownShip.Get(Status.powerdrive) > 0)
			foreach (Part part in ownShip.parts.Where(p => p.type == PType.cannon))
				part.skin = "cannon_cicada_charged";
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Only the first option moves; the second keeps position and spends the turn on powerdrive
		// and shield.
		return MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new() { new IntentAttack() { damage = 1, fromX = 2 } }
		}, () => new EnemyDecision
		{
			intents = new() { new IntentStatus() { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = 2 }, new IntentStatus() { status = Status.shield, amount = 2, targetSelf = true, fromX = 1 } },
		});
	}
}

[AIMeta(homeZone = typeof(MapLawless), omitFromScreenshots = true)]
public class ZPaybackTestDumberVariant : AI
{
	public int aiCounter = 0;
	public bool firstTurn = true;

	public override string Name()
		=> "Ping Pong Beast";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "scrap" };
		return new()
		{
			x = 7,
			hull = 15,
			hullMax = 15,
			shieldMaxBase = 12,
			ai = this,
			chassisUnder = "chassis_cicada",
			parts = new() {
					new Part() { type = PType.wing, skin = "wing_cicada3" },
					new Part() { type = PType.missiles, skin = "missiles_sandwich", damageModifier = PDamMod.armor },
					new Part() { type = PType.missiles, skin = "missiles_sandwich", damageModifier = PDamMod.armor},
					new Part() { type = PType.missiles, skin = "missiles_sandwich", damageModifier = PDamMod.armor},
					new Part() { type = PType.cannon, skin = "cannon_apollo" },
					new Part() { type = PType.cockpit, skin = "cockpit_cicada3" }
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// Queues 2 payback on its own ship at combat start.
		c.QueueImmediate(new AStatus { status = Status.payback, statusAmount = 2, targetPlayer = false });
	}

	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		if (ownShip.Get(Status.powerdrive) > 0)
			foreach (Part part in ownShip.parts.Where(p => p.type == PType.cannon))
				part.skin = "cannon_cicada_charged";
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{

		List<Intent> intents = new();

		// Checks the missile columns x+1 to x+3 and spawns an attack drone with targetPlayer false
		// into each empty one. The middle drone also gets a bubble shield.
		if (!c.stuff.ContainsKey(ownShip.x + 1)) intents.Add(new IntentSpawn { fromX = 1, thing = new AttackDrone { targetPlayer = false, upgraded = false } });
		if (!c.stuff.ContainsKey(ownShip.x + 2)) intents.Add(new IntentSpawn { fromX = 2, thing = new AttackDrone { targetPlayer = false, upgraded = false, bubbleShield = true } });
		if (!c.stuff.ContainsKey(ownShip.x + 3)) intents.Add(new IntentSpawn { fromX = 3, thing = new AttackDrone { targetPlayer = false, upgraded = false } });
		// The 2-damage shot from offset 4, the cannon, is added only when at least one spawn was
		// queued, so a full row of objects gives an empty intent list.
		if (intents.Count != 0) intents.Add(new IntentAttack() { damage = 2, fromX = 4 });

		// dir stays 0 while the ships overlap horizontally. When each ship has parts, the two
		// conditions below exclude each other, so the += in the second branch always adds to zero.
		int dir = 0;
		// The own left edge lies right of the player's right edge. Example: player at x = 2 with 5
		// parts ends at 6, and the enemy at 9 gives dir = 9 - 2 = 7.
		if (ownShip.x > s.ship.x + s.ship.parts.Count - 1)
		{
			dir = ownShip.x - s.ship.x;
		}
		// The own right edge lies left of the player's left edge. Example: the enemy at 0 with 6
		// parts ends at 5, and the player at 8 gives dir = 0 - 8 = -8.
		if (ownShip.x + ownShip.parts.Count - 1 < s.ship.x) {
			dir += ownShip.x - s.ship.x;
        }

		List<CardAction> actions = new();
		if (dir != 0)
		{
			// The AMove is flagged targetPlayer and moves by the left-edge difference, replacing
			// the MoveToAimAt call the other AIs use.
			actions.Add(new AMove { targetPlayer = true, dir = dir });
		}

		// Actions and intents are fully built before this call and captured, so the single factory
		// only wraps them.
		return MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = actions,
			intents = intents,
		});
	}
}

[AIMeta(homeZone = typeof(MapFirst), omitFromScreenshots = true)]
public class PodPartDemo : AI
{
	public int aiCounter = 0;

	public override string Name()
		=> "Pod parts";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character() { type = "wasp" };
		// Cannons sit at both ends, the right one flipped, with missile bays either side of the
		// central cockpit.
		return new()
		{
			x = 6,
			hull = 13,
			hullMax = 13,
			shieldMaxBase = 4,
			ai = this,
			parts = new() { 
				new Part() { type = PType.cannon, skin = "cannon_pod" },
				new Part() { type = PType.missiles, skin = "missiles_sandwich", },
				new Part() { type = PType.cockpit, skin = "cockpit_pod" },
				new Part() { type = PType.missiles, skin = "missiles_sandwich" },
				new Part() { type = PType.cannon, skin = "cannon_pod", flip = true } 
			}
		};
	}

	/// <summary>
	/// Both options call MoveToAimAt with onlyReachable set to false, the only AI here that passes
	/// it. Option one fires 1 damage from offsets 2 and 3.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
		=> MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, onlyReachable:false),
			intents = new() { new IntentAttack() { damage = 1, fromX = 2 }, new IntentAttack() { damage = 1, fromX = 3 } }
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, onlyReachable: false),
			intents = new() { new IntentGiveCard() {
				// Option two sends two ColorlessTrash cards to the discard destination, from one
				// and two columns right of the status origin, and adds 1 shield at the origin.
				card = new ColorlessTrash(),
				destination = CardDestination.Discard,
				fromX = ownShip.GetStatusOrigin() +1,
			}, new IntentGiveCard() {
				card = new ColorlessTrash(),
				destination = CardDestination.Discard,
				fromX = ownShip.GetStatusOrigin() + 2,
			},
			new IntentStatus() { 
				status = Status.shield,
				amount = 1,
				targetSelf = true,
				fromX = ownShip.GetStatusOrigin()
			} },
		});
}
