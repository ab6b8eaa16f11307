/*
 * Opens an artifact reward screen offering amount choices, optionally limited to one character's
 * deck or to given pools, and optionally skippable.
 */
using System.Collections.Generic;

public class AArtifactOffering : CardAction
{
	public Deck? limitDeck;
	public List<ArtifactPool>? limitPools;
	public int amount = 3;
	public bool canSkip = true;

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0;
		return new ArtifactReward()
		{
			artifacts = ArtifactReward.GetOffering(g.state, this.amount, this.limitDeck, this.limitPools),
			canSkip = this.canSkip
		};
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		// The glossary key uses singular wording when amount is 1 and also names the character
		// when limitDeck is set.
		return [
			limitDeck is null 
				? new TTGlossary(amount == 1 ? "action.artifactOfferingJustOne" : "action.artifactOffering", amount)
				: new TTGlossary(amount == 1 ? "action.artifactOfferingForWhoJustOne" : "action.artifactOfferingForWho", amount, Character.GetDisplayName(limitDeck.Value, s))
		];
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_artifactOffering, amount, Colors.textMain);
	}
}
