/// <summary>
/// Raises the ship's overheat threshold by 1 while held and lowers it by 1 on removal, so it stacks
/// with other adjustments.
/// </summary>
[ArtifactMeta(owner = Deck.eunice)]
public class NextGenInsulation : Artifact
{
	public override string Description()
	{
		return "Your ship <c=downside>overheats</c> at 4 instead of 3.";
	}

	public override void OnReceiveArtifact(State state)
	{
		state.ship.heatTrigger++;
	}

	public override void OnRemoveArtifact(State state)
	{
		state.ship.heatTrigger--;
	}
}
