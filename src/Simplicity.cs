/// <summary>
/// Boss artifact that queues three separate card-removal actions on pickup, through the current
/// queue since no Combat is passed.
/// </summary>
[ArtifactMeta(owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Boss }, unremovable = true)]
public class Simplicity : Artifact
{
	public override string Description()
	{
		return "On pickup, remove 3 cards.";
	}

	public override void OnReceiveArtifact(State state)
	{
		state.GetCurrentQueue().QueueImmediate(new ARemoveCard());
		state.GetCurrentQueue().QueueImmediate(new ARemoveCard());
		state.GetCurrentQueue().QueueImmediate(new ARemoveCard());
	}
}
