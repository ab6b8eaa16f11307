/*
 * A scripted final-fight opponent. OnCombatStart replaces the crew with three characters and
 * queues removal of every deck card. It then queues changes to both ships' hull, shield and
 * powerdrive and gives the player five cards and eight artifacts. GetSong switches tracks once the
 * other ship's hull is at or below zero. PickNextIntent increments aiCounter before use, giving
 * one opening decision on the first call and then passing later counts to AI.MoveSet with three
 * builders. Every builder moves this ship by moveDistance in a direction chosen from the two ship
 * centers.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(
	homeZone = typeof(MapThree),
    omitFromScreenshots = true
)]
public class TrailerLaunchSet01 : AI
{
	/// <summary>
	/// Starts at 1 and is incremented before use, so the first PickNextIntent sees 2 and takes the
	/// opening branch. Later calls see 3, 4 and so on.
	/// </summary>
	public int aiCounter = 1;
	/// <summary>
	/// Number of columns moved per turn. Its sign is chosen per decision.
	/// </summary>
	public int moveDistance = 3;
	
	public override string Name() => "The Cobalt";

	public override bool HasCoolerExplosion() => true;
	
	/// <summary>
	/// When otherShip is null, the lifted comparison null &lt;= 0 is false, so Polytrope plays.
	/// Polytrope also plays whenever the route is not a Combat.
	/// </summary>
	public override Song? GetSong(State s)
		=> s.route is Combat c && c.otherShip?.hull <= 0 ? Song.CobaltDeath : Song.Polytrope;
	
	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGCobaltFight();
		// The crew list is cleared and refilled, and each character's type comes from its deck's
		// Key().
		s.characters.Clear();
		s.characters.Add(new Character { type = Deck.peri.Key(), deckType = Deck.peri });
		s.characters.Add(new Character { type = Deck.goat.Key(), deckType = Deck.goat });
		s.characters.Add(new Character { type = Deck.eunice.Key(), deckType = Deck.eunice });
		
		
		foreach (var item in s.deck)
		{
			c.QueueImmediate(new ADestroyCard { card = item });
		}

		// Queued actions run in this order: hull max +5, heal, player hurt, enemy hurt 33, the
		// shield and powerdrive changes, then cards and artifacts.
		c.Queue(new AHullMax
		{
			targetPlayer = true,
			amount = 5
		});
		c.Queue(new AHeal {
			targetPlayer = true,
			healAmount = 99
		});
		// hurtAmount is computed now, before the queued +5 runs. With hullMax 10 the hurt is 8,
		// and if the heal fills the raised max of 15, the player is left at 7.
		c.Queue(new AHurt {
			targetPlayer = true,
			hurtAmount = s.ship.hullMax - 2
		});
		// The enemy's 45 hull drops to 12 if none of the 33 is absorbed.
		c.Queue(new AHurt {
			targetPlayer = false,
			hurtAmount = 33
		});
		c.Queue(new AStatus {
			status = Status.shield,
			targetPlayer = true,
			statusAmount = 2
		});
		c.Queue(new AStatus {
			status = Status.powerdrive,
			targetPlayer = false,
			statusAmount = 3
		});
		// The enemy shield status is changed by -11, queued after the hurt of 33.
		c.Queue(new AStatus {
			status = Status.shield,
			targetPlayer = false,
			statusAmount = -11
		});

		// Five cards follow, three of them upgraded: Lunge B, StrikerSquadron, ChipShot,
		// PowerdriveCard A and ExothermicRelease B.
		c.Queue(new AAddCard
		{
			card = new Lunge { upgrade = Upgrade.B },
			destination = CardDestination.Hand,
			amount = 1,
			timer = 0
		});
		c.Queue(new AAddCard
		{
			card = new StrikerSquadron(),
			destination = CardDestination.Hand,
			amount = 1,
			timer = 0
		});
		c.Queue(new AAddCard
		{
			card = new ChipShot(),
			destination = CardDestination.Hand,
			amount = 1,
			timer = 0
		});
		c.Queue(new AAddCard
		{
			card = new PowerdriveCard { upgrade = Upgrade.A },
			destination = CardDestination.Hand,
			amount = 1,
			timer = 0
		});
		c.Queue(new AAddCard
		{
			card = new ExothermicRelease { upgrade = Upgrade.B },
			destination = CardDestination.Hand,
			amount = 1,
			timer = 0
		});
		// Eight artifacts are added, one per queued action.
		c.Queue(new AAddArtifact
		{
			artifact = new Bubbler()
		});
		c.Queue(new AAddArtifact
		{
			artifact = new GoatThrusters()
		});
		c.Queue(new AAddArtifact
		{
			artifact = new PressureFuse()
		});
		c.Queue(new AAddArtifact
		{
			artifact = new HeatDistiller()
		});
		c.Queue(new AAddArtifact
		{
			artifact = new HealBooster()
		});
		c.Queue(new AAddArtifact
		{
			artifact = new GrazerBeam()
		});
		c.Queue(new AAddArtifact
		{
			artifact = new DirtyEngines()
		});
		c.Queue(new AAddArtifact
		{
			artifact = new SalvageArm()
		});
	}
	
	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "theCobalt" };
		// Eleven parts mirrored about the weak eye cannon at index 5. Stunnable armored main
		// cannons sit at 4 and 6, empty scaffolding at 3 and 7, missiles at 2 and 8, side cannons
		// at 1 and 9 and wings at the ends.
		return new Ship
		{
			x = 3,
			hull = 45,
			hullMax = 45,
			shieldMaxBase = 15,
			chassisUnder = "chassis_cobalt_alt",
			ai = this,
			parts = new List<Part>
			{
				new Part { type = PType.wing, skin = "wing_cobalt" },
				new Part { type = PType.cannon, skin = "cannon_cobalt_side" },
				new Part { type = PType.missiles, skin = "missiles_cobalt" },
				new Part { type = PType.empty, skin = "scaffolding_cobalt" },
				new Part { type = PType.cannon, skin = "cannon_cobalt_main", stunnable = true, damageModifier = PDamMod.armor },
				new Part { type = PType.cannon, skin = "cannon_cobalt_eye", damageModifier = PDamMod.weak },
				new Part { type = PType.cannon, skin = "cannon_cobalt_main", stunnable = true, damageModifier = PDamMod.armor, flip = true },
				new Part { type = PType.empty, skin = "scaffolding_cobalt" },
				new Part { type = PType.missiles, skin = "missiles_cobalt" },
				new Part { type = PType.cannon, skin = "cannon_cobalt_side" },
				new Part { type = PType.wing, skin = "wing_cobalt", flip = true }
			}
		};
	}
	
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		aiCounter++;

		// On the first call aiCounter is 2, and MoveSet gets a single builder, so the opening
		// decision comes from it. Column 5 has no intent in this decision.
		if (aiCounter == 2) return AI.MoveSet(aiCounter,
			() =>
			{
				var intents = new List<Intent>
				{
					new IntentAttack { damage = 2, fromX = 0, fast = true },
					new IntentAttack { damage = 1, fromX = 1, fast = true },
					new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Discard, fromX = 2 },

					new IntentAttack { damage = 2, fromX = 4, fast = true },

					new IntentAttack { damage = 2, fromX = 6, fast = true },
					new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Deck, fromX = 8 },

					new IntentAttack { damage = 1, fromX = 9 },
					new IntentAttack { damage = 2, fromX = 10 }
				};

				// Compares the player's center plus one with this ship's center using integer
				// division. Player x 0 with 7 parts gives 4, own x 3 with 11 parts gives 8, and 4
				// <= 8, so moveDir is -3; otherwise it is +3.
				var moveDir = s.ship.x + s.ship.parts.Count / 2 + 1 <= ownShip.x + ownShip.parts.Count / 2
					? moveDistance * -1 : moveDistance;
				return new EnemyDecision { actions = AIHelpers.Move(moveDir), intents = intents };
			}
		);
		
		// From the second call on, aiCounter is 3, 4, 5 and so on, passed to MoveSet with three
		// builders. Each builder repeats the same move rule.
		return AI.MoveSet(aiCounter,
			() =>
			{
				var intents = new List<Intent>
				{
					new IntentAttack { damage = 2, fromX = 0, fast = true },
					new IntentAttack { damage = 1, fromX = 1, fast = true },
					new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Discard, fromX = 2 },

					new IntentAttack { damage = 1, fromX = 4, fast = true },
					new IntentAttack { damage = 4, fromX = 5, fast = true },
					new IntentAttack { damage = 1, fromX = 6, fast = true },
					
					new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Deck, fromX = 8 },

					new IntentAttack { damage = 1, fromX = 9 },
					new IntentAttack { damage = 2, fromX = 10 }
				};

				var moveDir = s.ship.x + s.ship.parts.Count / 2 + 1 <= ownShip.x + ownShip.parts.Count / 2
					? moveDistance * -1 : moveDistance;
				return new EnemyDecision { actions = AIHelpers.Move(moveDir), intents = intents };
			},
			() =>
			{
				var intents = new List<Intent>
				{
					new IntentAttack { damage = 2, fromX = 0, fast = true },
					new IntentAttack { damage = 1, fromX = 1, fast = true },
					new IntentMissile() { missileType = MissileType.heavy, fromX = 2 },

					new IntentAttack { damage = 1, fromX = 4, fast = true },
					new IntentAttack { damage = 4, fromX = 5, fast = true },
					new IntentAttack { damage = 1, fromX = 6, fast = true },

					new IntentMissile() { missileType = MissileType.heavy, fromX = 8 },
					new IntentAttack { damage = 1, fromX = 9, fast = true },
					new IntentAttack { damage = 2, fromX = 10, fast = true}
				};

				var moveDir = s.ship.x + s.ship.parts.Count / 2 + 1 <= ownShip.x + ownShip.parts.Count / 2
					? moveDistance * -1 : moveDistance;
				return new EnemyDecision { actions = AIHelpers.Move(moveDir), intents = intents };
			},
			() =>
			{
				// Attacks of 0 damage sit at columns 1 and 9, and the eye cannon at column 5 deals
				// the most, 5.
				var intents = new List<Intent>
				{
					new IntentAttack { damage = 1, fromX = 0, fast = true },
					new IntentAttack { damage = 0, fromX = 1, fast = true },
					new IntentAttack { damage = 1, fromX = 2, fast = true },

					new IntentAttack { damage = 2, fromX = 4, fast = true },
					new IntentAttack { damage = 5, fromX = 5, fast = true },
					new IntentAttack { damage = 2, fromX = 6, fast = true },

					new IntentAttack { damage = 1, fromX = 8, fast = true },
					new IntentAttack { damage = 0, fromX = 9 },
					new IntentAttack { damage = 1, fromX = 10 }
				};

				var moveDir = s.ship.x + s.ship.parts.Count / 2 + 1 <= ownShip.x + ownShip.parts.Count / 2
					? moveDistance * -1 : moveDistance;
				return new EnemyDecision { actions = AIHelpers.Move(moveDir), intents = intents };
			}
		);
	}
}
