/*
 * Stores deck as the run-win character in the story variables, unlocks one memory for it and logs
 * the choice to analytics under the deck's key. It has no icon.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class ARunWinCharChoice : CardAction
{
	public Deck deck;
	
	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = [];
		list.Add(new TTGlossary("action.runWinCharChoice"));
		return list;
	}

	public override void Begin(G g, State s, Combat c)
	{
		s.storyVars.runWinChar = deck;
		s.storyVars.UnlockOneMemory(deck);
		Analytics.Log(s, "runWinCharSelect", deck.Key());
	}

	public override Icon? GetIcon(State s) => null;
}
