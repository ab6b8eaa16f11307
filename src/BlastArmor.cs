/// <summary>
/// Cuts missile and space mine damage against the player by 1 through two damage-modifier hooks.
/// </summary>
[ArtifactMeta(owner = Deck.goat, pools = new ArtifactPool[] { ArtifactPool.Unreleased })]
public class BlastArmor : Artifact
{
	public override string Description()
	{
		return "<c=drone>Missiles</c> and <c=drone>space mines</c> do 1 less damage to you.";
	}

	public override int ModifyBaseMissileDamage(State state, Combat combat, bool targetPlayer)
	{
		// Only hits on the player are reduced; returning 0 leaves damage to the enemy unchanged.
		if (targetPlayer)
		{
			return -1;
		}
		return 0;
	}

	public override int ModifySpaceMineDamage(State state, Combat combat, bool targetPlayer)
	{
		if (targetPlayer)
		{
			return -1;
		}
		return 0;
	}
}
