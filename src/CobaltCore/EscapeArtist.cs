/*
 * Defines a one-cost exhausting card that cycles a card, shuffles the hand and grants the player
 * autopilot.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.uncommon, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class EscapeArtist : Card
{
	public override string Name() => "Escape Artist";

	public override CardData GetData(State state)
		=> new() { cost = 1, art = Spr.cards_Desktop, exhaust = true };

	// The draw is queued before the discard, so the hand gains a card before one is discarded. A
	// drops the discard, leaving a net gain of one card. B keeps the discard and raises autopilot
	// from 2 to 3.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
            [
                new ADrawCard { count = 1 },
                new ADiscard { count = 1 },
                new AShuffleHand(),
                new AStatus { targetPlayer = true, status = Status.autopilot, statusAmount = 2 }
            ],
			Upgrade.A =>
            [
                new ADrawCard { count = 1 },
                new AShuffleHand(),
                new AStatus { targetPlayer = true, status = Status.autopilot, statusAmount = 2 }
            ],
			Upgrade.B =>
            [
                new ADrawCard { count = 1 },
                new ADiscard { count = 1 },
                new AShuffleHand(),
                new AStatus { targetPlayer = true, status = Status.autopilot, statusAmount = 3 }
            ]
		};
}
