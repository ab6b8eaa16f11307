/// <summary>
/// Ends the player's turn: resets turn vars, runs artifact and ship end-of-turn hooks, zeroes
/// energy, then queues the drone turn.
/// </summary>
public class AAfterPlayerTurn : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		s.storyVars.ResetAfterEndTurn();
		foreach (Artifact artifact in s.EnumerateAllArtifacts())
		{
			artifact.OnTurnEnd(s, c);
		}
		s.ship.OnAfterTurn(s, c);
		c.energy = 0;
		c.Queue(new ADroneTurn());
	}
}
