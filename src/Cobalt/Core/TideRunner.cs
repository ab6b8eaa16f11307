/*
 * Returns 1 from ModifyAutopilotAmount and, at combat start, puts a TrashAnchor card into the draw
 * pile through CardDestination.Deck; the tooltip previews that card.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.EventOnly })]
public class TideRunner : Artifact
{
    public override string Description()
        => "Immediately after you play <c=card>the leftmost/ rightmost card in your hand</c>, move left/right 1.\n" +
           "<c=downside>At the start of combat, add an <c=card>Anchor</c> to your draw pile.</c>";
	
    // The autopilot amount is fixed at 1 regardless of state.
    public override int ModifyAutopilotAmount() => 1;
	
	public override void OnCombatStart(State state, Combat combat)
    {
        combat.QueueImmediate(new AAddCard
        {
            card = new TrashAnchor(),
            destination = CardDestination.Deck,
        });
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		return new List<Tooltip>()
		{
			new TTCard()
			{
				card = new TrashAnchor()
			}
		};
	}
}
