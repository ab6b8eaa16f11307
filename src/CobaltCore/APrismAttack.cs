/*
 * Queues an attack on the enemy. Its base damage is the number of distinct decks in hand times
 * multiplier, then adjusted by Card.GetActualDamage for card. The tooltip highlights each active
 * cannon and any midrow object in that cannon's column.
 */
using System;
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class APrismAttack : CardAction
{
	public Card card;

	public override List<Tooltip> GetTooltips(State s)
	{
		int num = s.ship.x;
		foreach (var part in s.ship.parts)
		{
			if (part.type == PType.cannon && part.active)
			{
				if (s.route is Combat combat && combat.stuff.ContainsKey(num))
					combat.stuff[num].hilight = 2;
				part.hilight = true;
			}
			num++;
		}
		return [new TTGlossary("action.attack.name")];
	}
	
	public override void Begin(G g, State s, Combat c)
	{
		if (c.otherShip.ai is FinaleFrienemy finaleFrienemy)
			finaleFrienemy.musicState = FinaleFrienemy.FinaleMusicState.end;
		
		c.QueueImmediate(new AAttack { damage = Card.GetActualDamage(s, HandColorCount(s) * multiplier, false, card), targetPlayer = false });
	}

	private int HandColorCount(State s)
	{
		// Colorless is counted from the start even with no colorless cards in hand, so two cards
		// from one colored deck give 2.
		List<Deck> decks = [Deck.colorless];
		if (s.route is Combat combat)
		{
			foreach (var handCard in combat.hand)
			{
				if (!decks.Contains(handCard.GetMeta().deck))
					decks.Add(handCard.GetMeta().deck);
			}
		}
		return decks.Count;
	}

	public override Icon? GetIcon(State s) => new(Spr.icons_attack, 0, Colors.redd);
	
	public int multiplier = 1;
}
