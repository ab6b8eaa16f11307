/*
 * Puts a card into the deck, hand, discard or exhaust pile. During combat it first places the card
 * near the top center of the screen and tells every artifact about it. More than one copy is added
 * one at a time: each run queues another action with the remaining amount and a fresh-id copy of
 * the card.
 */
using System.Collections.Generic;

public class AAddCard : CardAction
{
	public Card card;
	public int amount = 1;
	public CardDestination destination;
	public bool showCardTraitTooltips;
	public int? handPosition;
	public bool insertRandomly = true;
	public double waitBeforeMoving = 0.4;
	public bool callItTheDeckNotTheDrawPile;

	public override void Begin(G g, State s, Combat c)
	{
		// When the Add call reports a card key new to this run, any non-hand addition waits 1.2s
		// instead of 0.4s before moving.
		if (destination != CardDestination.Hand && s.storyVars.hasAddedCardThisRun.Add(card.Key()))
		{
			waitBeforeMoving = 1.2;
		}
		// The action lasts 0.2s past the card's wait, so 0.4 gives 0.6s and 1.2 gives 1.4s.
		timer = waitBeforeMoving + 0.2;
		if (s.route is Combat)
		{
			card.pos = new Vec(G.screenSize.x * 0.5 - 30.0, 30.0);
			card.waitBeforeMoving = waitBeforeMoving;
			card.drawAnim = 1.0;

			foreach (var artifact in g.state.EnumerateAllArtifacts())
			{
				artifact.OnPlayerRecieveCardMidCombat(g.state, c, card);
			}
		}

        s.OnHasCard(card);

		switch (destination)
		{
			case CardDestination.Deck:
				s.SendCardToDeck(card, true, this.insertRandomly);
				break;
			case CardDestination.Hand:
				// Hand, discard and exhaust go through the combat, so with c null nothing is sent;
				// Deck needs only the state.
				c?.SendCardToHand(s, card, handPosition);
				break;
			case CardDestination.Discard:
				c?.SendCardToDiscard(s, card);
				break;
			case CardDestination.Exhaust:
				c?.SendCardToExhaust(s, card);
				break;
			
		}

		Audio.Play(FSPRO.Event.CardHandling);
		s.DebugSafeIdCheck();
		
		// Example: amount 3 adds one card now and queues amount 2, which adds one and queues
		// amount 1, which stops.
		if (amount > 1)
		{
			this.amount--;
			s.GetCurrentQueue().QueueImmediate(new AAddCard()
			{
				card = this.card.CopyWithNewId(),
				destination = this.destination,
				amount = this.amount,
                insertRandomly = insertRandomly
			});
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		var dest = (destination switch {
			CardDestination.Deck => "destination.drawPile.name",
			CardDestination.Hand => "destination.hand.name",
			CardDestination.Discard => "destination.discardPile.name",
			CardDestination.Exhaust => "destination.exhaustPile.name"
		});

		if ((this.destination == CardDestination.Deck) && this.callItTheDeckNotTheDrawPile)
		{
			dest = "destination.deck.name";
		}
		
		return new()
		{
			new TTGlossary("action.addCard", "<c=deck>" + Loc.T(dest) + "</c>"),
			new TTCard()
			{
				card = card,
				showCardTraitTooltips = showCardTraitTooltips
			}
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_addCard, amount, Colors.textMain);
	}
}
