/// <summary>
/// Unreleased artifact that answers the random-move direction hook with true on every call,
/// whatever the state.
/// </summary>
[ArtifactMeta(owner = Deck.riggs, pools = new ArtifactPool[] { ArtifactPool.Unreleased }, dontLoc = true)]
public class WeightedScales : Artifact
{
	public override string Description()
	{
		return "Cards that move you in a random direction go 1 farther, and always go left.";
	}

	public override bool? OverrideRandomMoveLeft(State state)
	{
		return true;
	}
}
