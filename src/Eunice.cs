/*
 * Three heat-related artifacts: one lowers the ship's minimum heat by 3 while held, one adds 1
 * player damage at 3 or more heat and tracks that state for its sprite, and one grants serenity
 * every third turn start.
 */
using System.Collections.Generic;

[ArtifactMeta(owner = Deck.eunice)]
public class SubzeroHeatsinks : Artifact
{
	public override string Description()
	{
		return "<c=status>Heat</c> can be reduced to -3.";
	}

	public override void OnReceiveArtifact(State state)
	{
		// Shifts the floor relative to its current value so removal's += 3 restores it exactly.
		state.ship.heatMin -= 3;
	}

	public override void OnRemoveArtifact(State state)
	{
		state.ship.heatMin += 3;
	}
}
[ArtifactMeta(owner = Deck.eunice)]
public class IgnitionCoil : Artifact
{
	/// <summary>
	/// Drives only the sprite and the pulse; ModifyBaseDamage reads heat directly, so the bonus
	/// does not depend on this flag.
	/// </summary>
	public bool turnedOn;

	public override string Description()
	{
		return "While at 3+ <c=status>heat</c>, all your attacks deal +1 damage.";
	}

	public override Spr GetSprite()
	{
		if (!turnedOn)
		{
			return Spr.artifacts_IgnitionCoil;
		}
		return Spr.artifacts_IgnitionCoil_on;
	}

	public override void OnPlayerAttack(State state, Combat combat)
	{
		if (turnedOn)
		{
			Pulse();
		}
	}

	public override int ModifyBaseDamage(int baseDamage, Card card, State state, Combat combat, bool fromPlayer)
	{
		if (!fromPlayer)
		{
			return 0;
		}
		if (state.ship.Get(Status.heat) >= 3)
		{
			return 1;
		}
		return 0;
	}

	public override void AfterPlayerStatusAction(State state, Combat combat, Status status, AStatusMode mode, int statusAmount)
	{
		// Recomputed after any heat change: heat 2 to 3 turns it on, 3 to 1 turns it off;
		// overheating and combat end also clear it.
		if (status == Status.heat)
		{
			if (state.ship.Get(Status.heat) >= 3)
			{
				turnedOn = true;
			}
			else
			{
				turnedOn = false;
			}
		}
	}

	public override void AfterPlayerOverheat(State state, Combat combat)
	{
		turnedOn = false;
	}

	public override void OnCombatEnd(State state)
	{
		turnedOn = false;
	}
}
[ArtifactMeta(owner = Deck.eunice)]
public class HeatDistiller : Artifact
{
	public int turnCount;

	private const int TRIGGER_TURN = 3;

	public override string Description()
	{
		return "Gain 1 <c=status>serenity</c> every third turn.";
	}

	public override int? GetDisplayNumber(State s)
	{
		return turnCount;
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		turnCount++;
		// Counts 1, 2, then at 3 queues serenity and resets to 0, so the display shows 0 to 2
		// between turn starts; turnCount is not reset at combat end.
		if (turnCount >= TRIGGER_TURN)
		{
			combat.QueueImmediate(new AStatus
			{
				targetPlayer = true,
				status = Status.serenity,
				statusAmount = 1
			});
			turnCount = 0;
		}
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		List<Tooltip> result = new List<Tooltip>();
		result.Add(new TTGlossary("status.serenity", "1"));
		return result;
	}
}
