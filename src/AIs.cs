/*
 * Defines enemy ship AIs, each subclassing AI and tagged with a home map zone. Each one builds its
 * ship's hull, shields and ordered part list in BuildShipForSelf, sets the background and
 * start-of-combat effects in OnCombatStart, and returns the next turn's movement and intents from
 * PickNextIntent. Most of them pass a per-instance counter or the AI random stream to AI.MoveSet
 * along with factories for candidate decisions. Fields such as aiCounter, phase or scaling values
 * live on the AI instance and carry across turns. In intents, fromX matches the index of the
 * firing part in the ship's parts list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[AIMeta(homeZone = typeof(MapFirst))]
public class SimpleMissiler : AI
{
	/// <summary>
	/// Multi-hit count for the cannon intent. PickNextIntent raises it from 1 up to a cap of 3.
	/// </summary>
	public int scalingAttack = 1;

	public override string Name()
	{
		return "WSP-55 \"STINGER\" Drone";
	}

	public override Ship BuildShipForSelf(State s)
	{
		// Sets the inherited character before building the ship. Each AI below does the same
		// before returning its ship.
		character = new Character
		{
			type = "wasp"
		};
		// When the harder-enemies setting is on, the missile bay at index 2 gets armor.
		bool harderEnemies = s.GetHarderEnemies();
		return new Ship
		{
			x = 8,
			hull = 10,
			hullMax = 10,
			shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_stinger",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_stinger"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_stinger"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_stinger",
					damageModifier = (harderEnemies ? PDamMod.armor : PDamMod.none)
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_stinger"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_stinger",
					flip = true
				}
			}
		};
	}

	/// <summary>
	/// Adds a fight modifier only when the weird-with-it setting is on. Then one roll picks no
	/// modifier with weight 0.85, or a minefield with a 0.2 fill chance with weight 0.15.
	/// </summary>
	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (!s.GetWeirdWithIt())
		{
			return null;
		}
		return s.rngAi.Next().Roll((0.85, (FightModifier?)null), (0.15, (FightModifier?)new MMinefield
		{
			mineFillChance = 0.2
		}));
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGPlanetSurface();
	}

	/// <summary>
	/// Unlike most AIs here, this one passes the AI random stream to MoveSet instead of a counter,
	/// and it offers a single decision factory.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// From turn 2 on, each call adds one hit until the cap. Turn 2 gives 2, turn 3 gives 3,
		// and the value stays at 3 after that.
		if (c.turn >= 2 && scalingAttack < 3)
		{
			scalingAttack++;
		}
		// The lambda reads scalingAttack when it runs, so the attack uses the value just updated
		// above.
		return AI.MoveSet(s.rngAi, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new List<Intent>
			{
				new IntentMissile
				{
					// The heavy missile comes from index 2, the missile bay. The one-damage attack
					// comes from index 1, the cannon.
					fromX = 2,
					missileType = MissileType.heavy
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 1,
					multiHit = scalingAttack
				}
			}
		});
	}
}

[AIMeta(homeZone = typeof(MapFirst))]
public class WideCruiser : AI
{
	/// <summary>
	/// Selector passed to MoveSet. It is post-incremented, so each turn passes the next integer,
	/// starting at 0.
	/// </summary>
	public int aiCounter = 0;

	public override string Name()
	{
		return "\"The Humble Approach\"";
	}

	public override Song? GetSong(State s)
	{
		return Song.Elite;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// The three queued actions run in order: a 0.3 delay, the mid-combat dialogue script, then
		// a 0.5 delay.
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.SpaceStation
		};
		c.Queue(new ADelay
		{
			time = 0.0,
			timer = 0.3
		});
		c.Queue(new AMidCombatDialogue
		{
			script = ".miner_midcombat"
		});
		c.Queue(new ADelay
		{
			time = 0.0,
			timer = 0.5
		});
	}

	public override Ship BuildShipForSelf(State s)
	{
		// Armor for both wings under the harder-elites setting. The cockpit at index 4 is always
		// brittle.
		PDamMod value = (s.GetHarderElites() ? PDamMod.armor : PDamMod.none);
		character = new Character
		{
			type = "miner"
		};
		// The layout is wing, three cannons, cockpit, three cannons, wing. Cannons sit at indices
		// 1, 2, 3, 5, 6 and 7, so every fromX below names one of them.
		return new Ship
		{
			x = 5,
			hull = 20,
			hullMax = 20,
			shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_pupa_wide",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_sandwich",
					damageModifier = value
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_sandwich"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_sandwich"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_sandwich"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_sandwich",
					damageModifier = PDamMod.brittle
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_sandwich"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_sandwich"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_sandwich"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_sandwich",
					damageModifier = value,
					flip = true
				}
			}
		};
	}

	/// <summary>
	/// Three candidate volleys, all fast and all aimed with the same offset of 4. The first fires
	/// from the outer cannons 1, 2, 6 and 7, with 2 damage at each end. The second fires 1 damage
	/// from the inner cannons 2, 3, 5 and 6. The third fires 3 hits each from 3 and 5.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return AI.MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 4),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 2,
					fromX = 1,
					fast = true,
					dialogueTag = "wideBigAttack"
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 2,
					fast = true
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 6,
					fast = true
				},
				new IntentAttack
				{
					damage = 2,
					fromX = 7,
					fast = true
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 4),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 1,
					fromX = 2,
					fast = true,
					dialogueTag = "wideBigAttack"
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 3,
					fast = true
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 5,
					fast = true
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 6,
					fast = true
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 4),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 1,
					fromX = 3,
					multiHit = 3,
					fast = true
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 5,
					multiHit = 3,
					fast = true
				}
			}
		});
	}
}

/// <summary>
/// Boss in the freeze-ring style. Its hull is 34 under the harder-bosses setting and 30 otherwise.
/// </summary>
[AIMeta(homeZone = typeof(MapFirst))]
public class Z1BossFreeze : AI
{
	/// <summary>
	/// Starting value of the counter field. PickNextIntent here does not read it.
	/// </summary>
	public int aiCounter = 3;

	public override string Name()
	{
		return "Crystalline Entity Alt";
	}

	public override Song? GetSong(State s)
	{
		return Song.Boss;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGCrystalNebula();
	}

	public override Ship BuildShipForSelf(State s)
	{
		int num = (s.GetHarderBosses() ? 34 : 30);
		character = new Character
		{
			type = "crystal"
		};
		// chassisUnder is null, so no under-chassis art is named. The look comes entirely from the
		// twelve parts.
		return new Ship
		{
			x = 4,
			hull = num,
			hullMax = num,
			shieldMaxBase = 0,
			chassisUnder = null,
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_freezeRingA"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_freezeRingB"
				},
				new Part
				{
					type = PType.cannon,
					skin = "empty_crystal_3"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_freeze"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cannon_freeze"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_freezeA"
				},
				new Part
				{
					type = PType.empty,
					skin = "empty_crystal_2"
				},
				new Part
				{
					type = PType.empty,
					skin = "empty_crystal_1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "empty_crystal_3"
				},
				new Part
				{
					type = PType.empty,
					skin = "empty_crystal_4"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_freezeB"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_freeze"
				}
			}
		};
	}

	/// <summary>
	/// Returns an EnemyDecision with no actions or intents set.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return new EnemyDecision();
	}
}

[AIMeta(homeZone = typeof(MapFirst))]
public class Z2BossMechaPossum : AI
{
	/// <summary>
	/// MoveSet selector, starting at 3 and post-incremented each turn.
	/// </summary>
	public int aiCounter = 3;

	public override string Name()
	{
		return "Mecha Riggs";
	}

	public override Song? GetSong(State s)
	{
		return Song.Boss;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGRedGiant();
	}

	public override Ship BuildShipForSelf(State s)
	{
		int num = (s.GetHarderBosses() ? 34 : 30);
		character = new Character
		{
			type = "pirateBoss"
		};
		// The part list is mirror-symmetric. Cannons sit at 1 and 10, the fist parts at 2 and 9,
		// and twin cockpits at 5 and 6.
		return new Ship
		{
			x = 4,
			hull = num,
			hullMax = num,
			shieldMaxBase = 0,
			chassisUnder = "chassis_possum",
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_possum"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_possum"
				},
				new Part
				{
					type = PType.cannon,
					skin = "fist_possum"
				},
				new Part
				{
					type = PType.empty
				},
				new Part
				{
					type = PType.empty
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_possum"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_possum",
					flip = true
				},
				new Part
				{
					type = PType.empty
				},
				new Part
				{
					type = PType.empty
				},
				new Part
				{
					type = PType.cannon,
					skin = "fist_possum",
					flip = true
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_possum",
					flip = true
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_possum",
					flip = true
				}
			}
		};
	}

	/// <summary>
	/// Neither decision sets actions, so no movement is requested. Both fire 3-damage shots from
	/// cannons 1 and 10. They differ only in whether the seeker fist missile launches from index 2
	/// or index 9.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return AI.MoveSet(aiCounter++, () => new EnemyDecision
		{
			intents = new List<Intent>
			{
				new IntentAttack
				{
					fromX = 1,
					damage = 3
				},
				new IntentMissile
				{
					fromX = 2,
					skin = "fist",
					missileType = MissileType.seeker
				},
				new IntentAttack
				{
					fromX = 10,
					damage = 3
				}
			}
		}, () => new EnemyDecision
		{
			intents = new List<Intent>
			{
				new IntentAttack
				{
					fromX = 1,
					damage = 3
				},
				new IntentMissile
				{
					fromX = 9,
					skin = "fist",
					missileType = MissileType.seeker
				},
				new IntentAttack
				{
					fromX = 10,
					damage = 3
				}
			}
		});
	}
}

[AIMeta(homeZone = typeof(MapLawless))]
public class AsteroidBoss : AI
{
	/// <summary>
	/// 1 until hull drops to half of hullMax or below, then 2 for the rest of the fight.
	/// PickNextIntent never resets it.
	/// </summary>
	public int phase = 1;

	/// <summary>
	/// Incremented at the start of every PickNextIntent, so it is 1 during the first call.
	/// </summary>
	public int turnCounter;

	/// <summary>
	/// Latches to true once the mouth at index 2 is seen with the octoMouth skin and a brittle
	/// modifier. While it is set, the first phase-one move no longer restores armor.
	/// </summary>
	public bool keepBeakBrittle;

	public override string Name()
	{
		return "Rogue Starnacle";
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "tentacle"
		};
		return new Ship
		{
			x = 8,
			hull = 30,
			hullMax = 30,
			shieldMaxBase = 0,
			chassisUnder = null,
			chassisOver = "asteroidBossChassis",
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					// Part index 2 is the armored mouth. Every phase reads and rewrites parts[2],
					// so this order must be kept.
					type = PType.cannon,
					skin = "tentacle",
					flip = true
				},
				new Part
				{
					type = PType.cannon,
					skin = "tentacle",
					flip = true
				},
				new Part
				{
					type = PType.cannon,
					skin = "octoMouth",
					damageModifier = PDamMod.armor
				},
				new Part
				{
					type = PType.cannon,
					skin = "tentacle"
				}
			}
		};
	}

	public override Song? GetSong(State s)
	{
		return Song.Elite;
	}

	/// <summary>
	/// Always returns an asteroid field with a 0.4 fill chance, whatever the settings.
	/// </summary>
	public override FightModifier? GetModifier(State s, Combat c)
	{
		return new MAsteroidField
		{
			asteroidFillChance = 0.4
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		turnCounter++;
		// Phase-one moves. One factory attacks from the tentacles with an armored mouth. The other
		// charges the mouth and makes it brittle.
		List<Func<EnemyDecision>> list = new List<Func<EnemyDecision>>
		{
			delegate
			{
				// If the previous turn left the mouth brittle in its idle skin, remember it, so
				// the brittleness is not wiped by re-armoring below.
				if (ownShip.parts[2].skin == "octoMouth" && ownShip.parts[2].damageModifier == PDamMod.brittle)
				{
					keepBeakBrittle = true;
				}
				if (keepBeakBrittle)
				{
					ownShip.parts[2].skin = "octoMouth";
				}
				else
				{
					// Without the latch, the mouth goes back to armor and its idle skin after a
					// charging turn.
					ownShip.parts[2].damageModifier = PDamMod.armor;
					ownShip.parts[2].skin = "octoMouth";
				}
				return new EnemyDecision
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99, false, null, false, false),
					intents = new List<Intent>
					{
						new IntentAttack
						{
							damage = 2,
							fromX = 0
						},
						new IntentAttack
						{
							damage = 2,
							fromX = 1
						},
						new IntentGiveCard
						{
							card = new AbyssalVisions(),
							destination = CardDestination.Discard,
							fromX = 2
						},
						new IntentAttack
						{
							damage = 2,
							fromX = 3
						}
					}
				};
			},
			delegate
			{
				if (ownShip.parts[2].skin == "octoMouth" && ownShip.parts[2].damageModifier == PDamMod.brittle)
				{
					keepBeakBrittle = true;
				}
				// The charging turn always leaves the mouth brittle with the charging skin. If the
				// next pick is the first move, the check at its start will then see charging, not
				// octoMouth, and will not latch.
				ownShip.parts[2].damageModifier = PDamMod.brittle;
				ownShip.parts[2].skin = "octoMouthCharging";
				// On the fight's first turn the charged shot is 4 damage with no movement. Later
				// it is 5 damage, with aim movement limited by the 4 passed to MoveToAimAt.
				if (turnCounter == 1)
				{
					return new EnemyDecision
					{
						intents = new List<Intent>
						{
							new IntentAttack
							{
								damage = 4,
								fromX = 2
							}
						}
					};
				}
				return new EnemyDecision
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 4, false, null, false, false),
					intents = new List<Intent>
					{
						new IntentAttack
						{
							damage = 5,
							fromX = 2
						}
					}
				};
			}
		};
		// A lower threshold under harder elites lets more rolls clear it, so 3-damage shots come
		// up more often.
		double bigDamageChance = (s.GetHarderElites() ? 0.7 : 0.85);
		// Phase-two move. Each part independently gets a random flip and one random intent. The
		// intent tried first is a 3-damage shot, then 2 damage, then an asteroid spawn, and a mine
		// spawn as the fallback.
		List<Func<EnemyDecision>> obj = new List<Func<EnemyDecision>>
		{
			delegate
			{
				List<Intent> list2 = new List<Intent>();
				int num = 0;
				foreach (Part part in ownShip.parts)
				{
					// Each check draws a new roll, so each later branch is tested only after the
					// earlier ones fail.
					if (s.rngAi.Next() > 0.5)
					{
						part.flip = true;
					}
					else
					{
						part.flip = false;
					}
					if (s.rngAi.Next() > bigDamageChance)
					{
						list2.Add(new IntentAttack
						{
							damage = 3,
							fromX = num,
							dialogueTag = "cracked"
						});
					}
					else if (s.rngAi.Next() > 0.35)
					{
						list2.Add(new IntentAttack
						{
							damage = 2,
							fromX = num,
							dialogueTag = "cracked"
						});
					}
					else if (s.rngAi.Next() > 0.1)
					{
						list2.Add(new IntentSpawn
						{
							fromX = num,
							thing = new Asteroid(),
							dialogueTag = "cracked"
						});
					}
					else
					{
						list2.Add(new IntentSpawn
						{
							fromX = num,
							thing = new SpaceMine(),
							dialogueTag = "cracked"
						});
					}
					// num tracks the part index so that each intent fires from its own part.
					num++;
				}
				// After the random pass, the mouth is forced back to a brittle, unflipped,
				// charging cannon. Its random intent is then replaced.
				ownShip.parts[2].damageModifier = PDamMod.brittle;
				ownShip.parts[2].type = PType.cannon;
				ownShip.parts[2].skin = "octoMouthCharging";
				ownShip.parts[2].flip = false;
				// RemoveAt(2) drops the mouth's random intent. This relies on every part adding
				// exactly one intent above, so the list index lines up with the part index. The
				// 4-damage mouth shot is added at the end instead.
				list2.RemoveAt(2);
				list2.Add(new IntentAttack
				{
					damage = 4,
					fromX = 2,
					dialogueTag = "cracked"
				});
				return new EnemyDecision
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 7, false, null, false, false),
					intents = list2
				};
			}
		};
		// Example with hullMax 30: at hull 16 the test 16 > 15 holds and phase one continues. At
		// hull 15 it fails, and the code goes on to the switch.
		if (phase == 1 && ownShip.hull > ownShip.hullMax * 0.5)
		{
			return list.Random(s.rngAi)();
		}
		// Runs only once. It moves to phase two, plays the sound and swaps the chassis art, then
		// acts with the phase-two move on that same turn.
		if (phase == 1)
		{
			phase = 2;
			Audio.Play(FSPRO.Event.Status_CorrodeHurt, true);
			ownShip.chassisOver = "asteroidBossChassisPhase2";
			return obj.Random(s.rngAi)();
		}
		return obj.Random(s.rngAi)();
	}
}

[AIMeta(homeZone = typeof(MapLawless))]
public class CrystalMiniboss : AI
{
	/// <summary>
	/// MoveSet selector. It is also the number of damage points spread across the cannons each
	/// turn.
	/// </summary>
	public int aiCounter = 2;

	public override string Name()
	{
		return "Crystalline Offshoot";
	}

	public override Song? GetSong(State s)
	{
		return Song.Elite;
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (!s.GetWeirdWithIt())
		{
			return null;
		}
		return s.rngAi.Next().Roll((0.75, (FightModifier?)null), (0.25, (FightModifier?)new MSolarFlare()));
	}

	public override Ship BuildShipForSelf(State s)
	{
		// Fixed hull of 24, with no change for difficulty settings.
		int num = 24;
		character = new Character
		{
			type = "crystalline_offshoot"
		};
		// Cannons alternate with empty parts and sit at indices 1, 3, 5 and 7. Each cannon's skin,
		// flip and vertical offset come from Mutil random draws at build time.
		return new Ship
		{
			x = 4,
			hull = num,
			hullMax = num,
			shieldMaxBase = 0,
			chassisUnder = "none",
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					type = PType.empty,
					skin = "empty_crystal_1"
				},
				new Part
				{
					type = PType.cannon,
					skin = "crystal_" + (Mutil.NextRandInt() % 4),
					flip = (Mutil.NextRand() < 0.5),
					offset = new Vec(0.0, Mutil.NextRandInt() % 5)
				},
				new Part
				{
					type = PType.empty,
					skin = "empty_crystal_2"
				},
				new Part
				{
					type = PType.cannon,
					skin = "crystal_" + (Mutil.NextRandInt() % 4),
					flip = (Mutil.NextRand() < 0.5),
					offset = new Vec(0.0, Mutil.NextRandInt() % 5)
				},
				new Part
				{
					type = PType.empty,
					skin = "empty_crystal_3"
				},
				new Part
				{
					type = PType.cannon,
					skin = "crystal_" + (Mutil.NextRandInt() % 4),
					flip = (Mutil.NextRand() < 0.5),
					offset = new Vec(0.0, Mutil.NextRandInt() % 5)
				},
				new Part
				{
					type = PType.empty,
					skin = "empty_crystal_4"
				},
				new Part
				{
					type = PType.cannon,
					skin = "crystal_" + (Mutil.NextRandInt() % 4),
					flip = (Mutil.NextRand() < 0.5),
					offset = new Vec(0.0, Mutil.NextRandInt() % 5)
				},
				new Part
				{
					type = PType.empty,
					skin = "empty_crystal_5"
				}
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGCrystalNebula();
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Under harder elites, the first call bumps the counter once, so each turn deals one extra
		// point from then on.
		if (aiCounter == 2 && s.GetHarderElites())
		{
			aiCounter++;
		}
		// aiCounter++ is evaluated as an argument before the delegate can run. So the loop below
		// sees the already-incremented value. With the default of 2, the delegate spreads 3 points
		// on the first turn, or 4 under harder elites.
		return AI.MoveSet(aiCounter++, delegate
		{
			// list holds the damage per cannon and list2 holds the matching part index. Entries at
			// the same position belong together.
			List<int> list = new List<int>();
			List<int> list2 = new List<int>();
			for (int i = 0; i < ownShip.parts.Count; i++)
			{
				if (ownShip.parts[i].type == PType.cannon)
				{
					list.Add(0);
					list2.Add(i);
				}
			}
			// Each point goes to a random cannon, so one cannon can take several. For example, 3
			// points landing on cannons 1, 1 and 5 give a 2-damage shot from index 1 and a
			// 1-damage shot from index 5.
			for (int j = 0; j < aiCounter; j++)
			{
				list[Mutil.NextRandInt() % list.Count]++;
			}
			List<Intent> list3 = new List<Intent>();
			for (int k = 0; k < list2.Count; k++)
			{
				// Cannons that got no points fire nothing, so a turn may have fewer intents than
				// cannons.
				if (list[k] != 0)
				{
					list3.Add(new IntentAttack
					{
						damage = list[k],
						fromX = list2[k],
						fast = true
					});
				}
			}
			return new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 4, 99, false, null, false, false),
				intents = list3
			};
		});
	}
}

[AIMeta(homeZone = typeof(MapFirst))]
public class DroneDropperZ2 : AI
{
	public int aiCounter = 0;

	public override string Name()
	{
		return "LPD-78 \"MONARCH\" Drone Hub";
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "chunk"
		};
		// Small hull of 7 with a shield base of 10. Missile bays sit at indices 0 and 3.
		return new Ship
		{
			x = 7,
			hull = 7,
			hullMax = 7,
			shieldMaxBase = 10,
			ai = this,
			chassisUnder = "chassis_pod_double",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.missiles,
					skin = "missiles_pod"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_pod"
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_sandwich"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_pod",
					flip = true
				}
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// Two upgraded attack drones start 3 columns apart, with the first offset by 6 plus
		// NextInt().Mod(3). For example, an offset of 1 places them at 7 and 10. Each drone is
		// stored in c.stuff under the same key as its x.
		int num = 6 + s.rngAi.NextInt().Mod(3);
		int num2 = num + 3;
		c.bg = new BGDroneFactory();
		c.stuff.Add(num, new AttackDrone
		{
			x = num,
			targetPlayer = true,
			upgraded = true
		});
		c.stuff.Add(num2, new AttackDrone
		{
			x = num2,
			targetPlayer = true,
			upgraded = true
		});
	}

	/// <summary>
	/// The first decision spawns an attack drone from the bay at index 3. The second also spawns a
	/// shield drone from index 0. Aim offsets differ, at 2 and 0, to line up the bay being used.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return AI.MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new List<Intent>
			{
				new IntentSpawn
				{
					fromX = 3,
					thing = new AttackDrone
					{
						targetPlayer = true,
						upgraded = true
					}
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 0),
			intents = new List<Intent>
			{
				new IntentSpawn
				{
					fromX = 0,
					thing = new ShieldDrone
					{
						targetPlayer = false
					}
				},
				new IntentSpawn
				{
					fromX = 3,
					thing = new AttackDrone
					{
						targetPlayer = true,
						upgraded = true
					}
				}
			}
		});
	}
}

[AIMeta(homeZone = typeof(MapLawless))]
public class GoliathDefender : AI
{
	public int aiCounter = 0;

	/// <summary>
	/// Multi-hit for the cannon at index 3 in the second move. It rises by one each time that
	/// factory runs.
	/// </summary>
	public int maxMultiHit = 1;

	public int currentInvinciblePart;

	public override string Name()
	{
		return "BTL-86 \"GOLIATH\" Defender";
	}

	/// <summary>
	/// Returns null outside combat or once the enemy hull is at 0 or below. Otherwise it asks for
	/// the Rezz scene with the combat value set to 0.0.
	/// </summary>
	public override MusicState? GetMusicState(State s)
	{
		Combat combat = s.route as Combat;
		if (combat == null || combat.otherShip.hull <= 0)
		{
			return null;
		}
		return new MusicState
		{
			scene = Song.Rezz,
			combat = 0.0
		};
	}

	public override Ship BuildShipForSelf(State s)
	{
		// The cockpit and missile bay share this modifier: weak under harder enemies, brittle
		// otherwise.
		PDamMod damageModifier = s.GetHarderEnemies() ? PDamMod.weak : PDamMod.brittle;
		character = new Character
		{
			type = "scrap"
		};
		return new Ship
		{
			x = 7,
			hull = 15,
			hullMax = 15,
			shieldMaxBase = 6,
			ai = this,
			chassisUnder = "chassis_goliath",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_goliath"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_goliath"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_goliath",
					damageModifier = damageModifier
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_goliath"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_goliath",
					damageModifier = damageModifier
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_goliath",
					flip = true
				}
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGNebulaLightning();
		// Queues 99 reflexive coating onto the enemy ship itself, because targetPlayer is false.
		c.Queue(new AStatus
		{
			targetPlayer = false,
			status = Status.reflexiveCoating,
			statusAmount = 99
		});
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Keeps the growing multi-hit bounded. It reaches 6 at most before this check sets it back
		// to 4, and the pre-increment below then fires 5. From 1 the sequence is 2, 3, 4, 5, 6,
		// then 5, 6, 5, and so on.
		if (maxMultiHit > 5)
		{
			maxMultiHit = 4;
		}
		return AI.MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 2,
					fromX = 1
				},
				new IntentAttack
				{
					damage = 2,
					fromX = 3
				},
				new IntentSpawn
				{
					fromX = 4,
					thing = new SpaceMine()
				}
			}
		}, delegate
		{
			EnemyDecision enemyDecision = new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3)
			};
			List<Intent> list = new List<Intent>
			{
				new IntentAttack
				{
					damage = 1,
					fromX = 1,
					multiHit = 2
				}
			};
			// Pre-increment, so the first use fires 2 hits, not 1.
			list.Add(new IntentAttack
			{
				damage = 1,
				fromX = 3,
				multiHit = ++maxMultiHit
			});
			// The cockpit at index 2 grants the ship 2 temporary shield as part of the same turn.
			list.Add(new IntentStatus
			{
				status = Status.tempShield,
				amount = 2,
				targetSelf = true,
				fromX = 2
			});
			enemyDecision.intents = list;
			return enemyDecision;
		});
	}
}

[AIMeta(homeZone = typeof(MapLawless))]
public class LightFighterZone2 : AI
{
	/// <summary>
	/// Powerdrive stacks added to the enemy ship when combat starts.
	/// </summary>
	public int initialPowerdrive = 1;

	public int aiCounter = 0;

	public override string Name()
	{
		return "CCD-62 \"CICADA\" Drone Mk2";
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "wasp"
		};
		return new Ship
		{
			x = 7,
			hull = 10,
			hullMax = 10,
			shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_cicada2",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_lawless"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_cicada2"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cicada"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_lawless"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_lawless",
					flip = true
				}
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
		c.otherShip.Add(Status.powerdrive, initialPowerdrive);
	}

	/// <summary>
	/// Runs outside the turn logic. While the ship has any powerdrive, every cannon part gets the
	/// charged skin. With none, it returns early and leaves skins as they are.
	/// </summary>
	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		if (ownShip.Get(Status.powerdrive) <= 0)
		{
			return;
		}
		foreach (Part item in from p in ownShip.parts
			where p.type == PType.cannon
			select p)
		{
			item.skin = "cannon_cicada_charged";
		}
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// The second decision adds 1 shield from the cockpit at index 1 and 1 powerdrive from the
		// missile bay at index 3, around the same 2-damage cannon shot.
		return AI.MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 2,
					fromX = 2
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new List<Intent>
			{
				new IntentStatus
				{
					status = Status.shield,
					amount = 1,
					targetSelf = true,
					fromX = 1
				},
				new IntentAttack
				{
					damage = 2,
					fromX = 2
				},
				new IntentStatus
				{
					status = Status.powerdrive,
					amount = 1,
					targetSelf = true,
					fromX = 3
				}
			}
		});
	}
}

[AIMeta(homeZone = typeof(MapLawless))]
public class LockdownBruiser : AI
{
	/// <summary>
	/// Damage of the cockpit-side attack in the second move. It is post-incremented, so it fires 1,
	/// then 2, and so on each time that factory runs.
	/// </summary>
	public int weakDamageTurnTwo = 1;

	public int aiCounter = 0;

	public override string Name()
	{
		return "GLX Bruiser";
	}

	public override Ship BuildShipForSelf(State s)
	{
		// Armor goes only on the wing at index 0 when the harder-enemies setting is on.
		PDamMod value = (s.GetHarderEnemies() ? PDamMod.armor : PDamMod.none);
		character = new Character
		{
			type = "bandit"
		};
		return new Ship
		{
			x = 8,
			hull = 14,
			hullMax = 14,
			shieldMaxBase = 6,
			ai = this,
			chassisUnder = "chassis_gnat",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_bruiser",
					damageModifier = value
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_sandwich"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_lawless"
				},
				new Part
				{
					type = PType.wing,
					flip = true,
					skin = "wing_scout"
				}
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGGreebles();
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// Three decisions mix engine-stall attacks with missiles from index 0, which the part list
		// makes a wing. The normal, heavy and seeker missile types are spread across them.
		return AI.MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					// Besides its damage, this attack carries the engineStall status.
					status = Status.engineStall,
					damage = 1,
					fromX = 1
				},
				new IntentAttack
				{
					damage = 2,
					fromX = 3
				},
				new IntentMissile
				{
					fromX = 0,
					missileType = MissileType.normal
				}
			}
		}, delegate
		{
			EnemyDecision enemyDecision = new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1)
			};
			List<Intent> list = new List<Intent>();
			list.Add(new IntentAttack
			{
				damage = weakDamageTurnTwo++,
				fromX = 1
			});
			list.Add(new IntentAttack
			{
				status = Status.engineStall,
				damage = 3,
				fromX = 3
			});
			list.Add(new IntentMissile
			{
				fromX = 0,
				missileType = MissileType.heavy
			});
			enemyDecision.intents = list;
			return enemyDecision;
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new List<Intent>
			{
				new IntentMissile
				{
					fromX = 0,
					missileType = MissileType.seeker
				},
				new IntentAttack
				{
					status = Status.engineStall,
					damage = 2,
					fromX = 3,
					multiHit = 2
				}
			}
		});
	}
}
