/// <summary>
/// Turns leftover energy at turn end into one extra energy at the next turn start, using
/// activateNextTurn as the flag between the two hooks.
/// </summary>
[ArtifactMeta(owner = Deck.catartifact)]
public class StandbyMode : Artifact
{
	public bool activateNextTurn;

	public override string Description()
	{
		return "At the start of your turn, gain 1 <c=energy>ENERGY</c> if you ended your last turn with more than 0 <c=energy>ENERGY</c>.";
	}

	public override Spr GetSprite()
	{
		if (!activateNextTurn)
		{
			return Spr.artifacts_StandbyMode;
		}
		return Spr.artifacts_StandbyMode_on;
	}

	public override void OnTurnEnd(State state, Combat combat)
	{
		// Any energy above 0 sets the flag; it is cleared only at the next turn start or at combat
		// end, so leftover energy never carries into the next fight.
		if (combat.energy > 0)
		{
			activateNextTurn = true;
		}
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		if (activateNextTurn)
		{
			activateNextTurn = false;
			combat.Queue(new AEnergy
			{
				changeAmount = 1,
				artifactPulse = base.Key()
			});
		}
	}

	public override void OnCombatEnd(State state)
	{
		activateNextTurn = false;
	}
}
