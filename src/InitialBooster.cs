/// <summary>
/// Adds 1 damage to player attacks from CannonColorless cards.
/// </summary>
[ArtifactMeta(owner = Deck.catartifact)]
public class InitialBooster : Artifact
{
	public override string Description()
	{
		return "<c=card>Basic Shot</c> cards do 1 more damage.";
	}

	public override int ModifyBaseDamage(int baseDamage, Card card, State state, Combat combat, bool fromPlayer)
	{
		if (!fromPlayer)
		{
			return 0;
		}
		// Exact runtime type match, so subclasses don't count; a null card yields null, which
		// differs from the type and gives 0.
		if (card?.GetType() == new CannonColorless().GetType())
		{
			return 1;
		}
		return 0;
	}
}
