/// <summary>
/// Boss artifact that lowers base draw by 1 while held and draws a card for each of the first cap
/// card plays per turn, with count tracking plays since the last turn end.
/// </summary>
[ArtifactMeta(owner = Deck.hacker, pools = new ArtifactPool[] { ArtifactPool.Boss }, unremovable = true)]
public class FlowState : Artifact
{
	public int count;

	public int cap = 3;

	public override string Description()
	{
		return "<c=downside>Draw 1 less card per turn.</c> The first three times you play a card each turn, draw a card.";
	}

	public void ThisIsJustHereToSaveThisStringHere()
	{
		Loc.T("FlowState.desc.alt", "<c=downside>Draw 1 less card per turn.</c> Every time you play a card, draw a card.");
	}

	public override int? GetDisplayNumber(State s)
	{
		return count;
	}

	public override void OnReceiveArtifact(State state)
	{
		state.ship.baseDraw--;
	}

	public override void OnRemoveArtifact(State state)
	{
		state.ship.baseDraw++;
	}

	public override void OnPlayerPlayCard(int energyCost, Deck deck, Card card, State state, Combat combat, int handPosition, int handCount)
	{
		count++;
		// count keeps rising past cap, so with cap 3 only plays 1 to 3 draw and the displayed
		// number can exceed 3; turn end and combat end reset it.
		if (count <= cap)
		{
			combat.Queue(new ADrawCard
			{
				count = 1
			});
		}
	}

	public override void OnTurnEnd(State state, Combat combat)
	{
		count = 0;
	}

	public override void OnCombatEnd(State state)
	{
		count = 0;
	}
}
