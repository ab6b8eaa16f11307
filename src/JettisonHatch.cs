/// <summary>
/// Has no hooks; this class supplies only the description text.
/// </summary>
[ArtifactMeta(owner = Deck.colorless)]
public class JettisonHatch : Artifact
{
	public override string Description()
	{
		return "You may remove 2 cards at repair yards.";
	}
}
