/*
 * Defines a test encounter that replaces the player's crew and deck at combat start with three
 * fixed characters, a shuffled ten-card colorless deck of summon cards, and a SummonControl
 * artifact. Its own ship has six parts, including three missile bays. Update reskins the cannons
 * while the ship holds powerdrive. PickNextIntent chooses by aiCounter between a 1-damage shot and
 * a turn that gives itself powerdrive and 2 shield.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapLawless), omitFromScreenshots = true)]
public class ZTestForceSpecificCharacter : AI
{
	public int aiCounter;

	public override string Name()
	{
		return "Vengeance";
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "scrap"
		};
		return new Ship
		{
			x = 7,
			hull = 8,
			hullMax = 8,
			shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_cicada",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_cicada"
				},
				new Part
				{
					type = PType.missiles
				},
				new Part
				{
					type = PType.missiles
				},
				new Part
				{
					type = PType.missiles
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cicada"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_cicada"
				}
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// Clearing first makes the three characters added below the whole crew rather than
		// additions to it.
		s.characters.Clear();
		s.characters.Add(new Character
		{
			type = Deck.dracula.Key(),
			deckType = Deck.dracula
		});
		s.characters.Add(new Character
		{
			type = Deck.tooth.Key(),
			deckType = Deck.tooth
		});
		s.characters.Add(new Character
		{
			type = Deck.soggins.Key(),
			deckType = Deck.soggins
		});
		s.deck = new List<Card>
		{
			new BasicShieldColorless(),
			new CannonColorless(),
			new CannonColorless(),
			new DodgeColorless(),
			new ColorlessDizzySummon(),
			new ColorlessDrakeSummon(),
			new ColorlessPeriSummon(),
			new ColorlessIsaacSummon(),
			new ColorlessRiggsSummon(),
			new ColorlessMaxSummon()
		};
		s.deck.Shuffle();
		s.SendArtifactToChar(new SummonControl());
	}

	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
		if (ownShip.Get(Status.powerdrive) > 0)
		{
			foreach (Part item in from p in ownShip.parts
				where p.type == PType.cannon
				select p)
			{
				item.skin = "cannon_cicada_charged";
			}
		}
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		int num = aiCounter++;
		return AI.MoveSet(num, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = ((s.ship.hull <= 1 + ownShip.Get(Status.powerdrive) && s.storyVars.runCount == 0 && s.map.currentLocation.y == 0.0) ? new List<Intent>() : new List<Intent>
			{
				new IntentAttack
				{
					damage = 1,
					fromX = 2
				}
			})
		}, () => new EnemyDecision
		{
			intents = new List<Intent>
			{
				new IntentStatus
				{
					status = Status.powerdrive,
					amount = 1,
					targetSelf = true,
					fromX = 1
				},
				new IntentStatus
				{
					status = Status.shield,
					amount = 2,
					targetSelf = true,
					fromX = 2
				}
			}
		});
	}
}
