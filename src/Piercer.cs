/// <summary>
/// Makes the player's first attack each turn pierce.
/// </summary>
[ArtifactMeta(owner = Deck.colorless, extraGlossary = new string[] { "action.attackPiercing" })]
public class Piercer : Artifact
{
	public bool turnedOn = true;

	public override string Description()
	{
		return "Your first attack each turn pierces.";
	}

	public override Spr GetSprite()
	{
		if (!turnedOn)
		{
			return Spr.artifacts_Piercer_off;
		}
		return Spr.artifacts_Piercer;
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		turnedOn = true;
	}

	public override void OnCombatEnd(State state)
	{
		turnedOn = true;
	}

	// The first call after turn start or combat end consumes the flag and returns true; later
	// calls return null until the next turn start re-arms it, and the sprite shows the off state
	// meanwhile.
	public override bool? OnPlayerAttackMakeItPierce(State state, Combat combat)
	{
		if (turnedOn)
		{
			turnedOn = false;
			return true;
		}
		return null;
	}
}
