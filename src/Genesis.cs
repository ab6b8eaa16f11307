/*
 * Boss artifact that, on pickup, queues three separate offerings of 2 common-pool artifacts each
 * and an action adding 3 Genesis Canister cards.
 */
using System.Collections.Generic;

[ArtifactMeta(owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Boss }, unremovable = true)]
public class Genesis : Artifact
{
	public override string Description()
	{
		return "Gain 1 of 2 common artifacts,\nthen gain 1 of 2 common artifacts,\nthen gain 1 of 2 common artifacts.\n<c=downside>Add 3 <c=card>Genesis Canisters</c> to your deck.</c>";
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		return new List<Tooltip>
		{
			new TTCard
			{
				card = new GenesisCanister()
			},
			new TTGlossary("cardtrait.singleUse")
		};
	}

	public override void OnReceiveArtifact(State state)
	{
		// OnReceiveArtifact gets no Combat, so actions go to state.GetCurrentQueue(); each
		// offering is its own action, giving three separate choices.
		state.GetCurrentQueue().QueueImmediate(new AArtifactOffering
		{
			amount = 2,
			limitPools = new List<ArtifactPool> { ArtifactPool.Common }
		});
		state.GetCurrentQueue().QueueImmediate(new AArtifactOffering
		{
			amount = 2,
			limitPools = new List<ArtifactPool> { ArtifactPool.Common }
		});
		state.GetCurrentQueue().QueueImmediate(new AArtifactOffering
		{
			amount = 2,
			limitPools = new List<ArtifactPool> { ArtifactPool.Common }
		});
		// amount = 3 adds all three canister copies in one action; the same card and the
		// single-use glossary appear in GetExtraTooltips.
		state.GetCurrentQueue().QueueImmediate(new AAddCard
		{
			amount = 3,
			card = new GenesisCanister()
		});
	}
}
