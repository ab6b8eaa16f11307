/*
 * Removes the crew member whose deckType equals deck. It can also delete every card of that deck
 * from s.deck, and move that member's artifacts to the ship-wide artifact list. If no member
 * matches, nothing changes. The tooltip spells out both choices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FSPRO;

namespace CobaltCore;

public class ARemoveCharacter : CardAction
{
	public Deck deck;
	public bool keepOldArtifacts = true;
	public bool keepOldCards = true;
	
	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = [];
		list.Add(new TTText(Loc.T("action.ARemoveCharacter.desc", "Remove <c={0}>{1}</c> from the crew.\n{2}\n{3}", deck.Key(), Character.GetDisplayName(deck.Key(), s).ToUpper(), keepOldArtifacts ? Loc.T("action.ARemoveCharacter.desc.keepArtifacts", "- Keep their artifacts.") : Loc.T("action.ARemoveCharacter.desc.loseArtifacts", "- Lose their artifacts."), keepOldCards ? Loc.T("action.ARemoveCharacter.desc.keepCards", "- Keep their cards.") : Loc.T("action.ARemoveCharacter.desc.loseCards", "- Lose their cards."))));
		return list;
	}
	
	public override void Begin(G g, State s, Combat c)
	{
		int indexOfDeck;
		// The Exists check means a missing character returns early instead of reaching RemoveAt
		// with -1.
		if (s.characters.Exists(character => character.deckType == deck))
			indexOfDeck = s.characters.FindIndex(character => character.deckType == deck);
		else
			return;

		if (!keepOldCards)
		{
			// The loop runs over a ToList snapshot, so it stays valid if removing a card changes
			// s.deck.
			foreach (var card in s.deck.ToList())
			{
				if (card.GetMeta().deck == deck)
					s.RemoveCardFromWhereverItIs(card.uuid);
			}
		}
		// The artifacts are copied into a separate list first, because the loop below removes them
		// from the character's own list.
		var artifacts = new List<Artifact>();
		foreach (var artifact in s.characters[indexOfDeck].artifacts)
			artifacts.Add(artifact);

		foreach (var artifact in artifacts)
		{
			if (keepOldArtifacts)
			{
				// When kept, each artifact's animation starts from its lastScreenPos.
				artifact.animation = artifact.lastScreenPos;
				s.artifacts.Add(artifact);
			}
			s.characters[indexOfDeck].artifacts.Remove(artifact);
		}
		// This runs only after the artifacts are handled, so the index still points at the same
		// character.
		s.characters.RemoveAt(indexOfDeck);
	}

	public override Icon? GetIcon(State s) => null;
}
