/*
 * Five artifacts for the shard deck: a Crystal Shard card or a large shard grant on the first
 * turn, temp shield on the first Crystal Shard played each turn, one more maximum shard, and two
 * geodes placed beside the ship at combat start.
 */
using System.Collections.Generic;
using System.Linq;

[ArtifactMeta(owner = Deck.shard)]
public class Grimoire : Artifact
{
	public override string Description()
	{
		return "Gain a <c=card>Crystal Shard</c> on the first turn of combat.";
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		// Checks combat.turn == 1 inside OnTurnStart, so it runs once per combat with no stored
		// flag.
		if (combat.turn == 1)
		{
			combat.QueueImmediate(new AAddCard
			{
				card = new ShardCard(),
				destination = CardDestination.Hand,
				artifactPulse = Key()
			});
		}
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		return new List<Tooltip> { new TTCard
		{
			card = new ShardCard()
		} };
	}
}
[ArtifactMeta(owner = Deck.shard)]
public class ResonanceFork : Artifact
{
	public override string Description()
	{
		return "Fill your <c=status>SHARD</c> to max at the start of combat.";
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn == 1)
		{
			// Adds 99 shard in one action rather than reading the ship's shard maximum.
			combat.QueueImmediate(new AStatus
			{
				targetPlayer = true,
				status = Status.shard,
				statusAmount = 99
			});
		}
	}
}
[ArtifactMeta(owner = Deck.shard)]
public class ShardEnchanter : Artifact
{
	public bool alreadyActivated;

	public override string Description()
	{
		return "The first time you play a <c=card>Crystal Shard</c> each turn, gain 1 <c=status>TEMP SHIELD</c>.";
	}

	public override Spr GetSprite()
	{
		if (!alreadyActivated)
		{
			return Spr.artifacts_ShardEnchanter;
		}
		return Spr.artifacts_ShardEnchanter_off;
	}

	public override void OnPlayerPlayCard(int energyCost, Deck deck, Card card, State state, Combat combat, int handPosition, int handCount)
	{
		// Exact type match on ShardCard; alreadyActivated is set after queuing and cleared at turn
		// end and combat end, so only the first Crystal Shard each turn counts.
		if (!alreadyActivated && card.GetType() == new ShardCard().GetType())
		{
			combat.Queue(new AStatus
			{
				targetPlayer = true,
				status = Status.tempShield,
				statusAmount = 1
			});
			alreadyActivated = true;
		}
	}

	public override void OnTurnEnd(State state, Combat combat)
	{
		alreadyActivated = false;
	}

	public override void OnCombatEnd(State state)
	{
		alreadyActivated = false;
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		List<Tooltip> result = new List<Tooltip>();
		result.Add(new TTGlossary("status.tempShield", "1"));
		return result;
	}
}
[ArtifactMeta(owner = Deck.shard)]
public class ShardCollector : Artifact
{
	public override string Description()
	{
		return "You may hold 1 more <c=status>SHARD</c>.";
	}

	public override void OnReceiveArtifact(State state)
	{
		state.ship.shardMaxBase++;
	}
}
[ArtifactMeta(owner = Deck.shard)]
public class RockCollection : Artifact
{
	public override string Description()
	{
		return "Two <c=midrow>geodes</c> will always be near your ship at the start of combat.";
	}

	public override void OnCombatStart(State state, Combat combat)
	{
		List<int> list = new List<int>();
		// Candidates run from one slot left of the ship to one slot past its last part, skipping
		// occupied slots: a ship at x=2 with 4 parts gives 1 to 6.
		for (int num = state.ship.x - 1; num < state.ship.x + state.ship.parts.Count() + 1; num++)
		{
			if (!combat.stuff.ContainsKey(num))
			{
				list.Add(num);
			}
		}
		// Shuffled with rngActions then cut to at most 2; with fewer free slots fewer geodes
		// appear, and Pulse fires only if at least one was placed.
		List<int> list2 = list.Shuffle(state.rngActions).Take(2).ToList();
		foreach (int item in list2)
		{
			// Geodes go straight into combat.stuff, not through the action queue, with xLerped
			// matching x.
			combat.stuff.Add(item, new Geode
			{
				targetPlayer = false,
				x = item,
				xLerped = item
			});
		}
		if (list2.Count > 0)
		{
			Pulse();
		}
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		return new List<Tooltip> { new TTGlossary("midrow.asteroidShard") };
	}
}
