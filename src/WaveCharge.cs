/*
 * Creates WaveBeam cards for 2 energy and exhausts. The base card puts one base WaveBeam into
 * hand, and A puts one upgrade-A WaveBeam into hand. B adds two base WaveBeams to the draw pile.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.common,
	deck = Deck.peri,
	extraGlossary = ["cardtrait.temporary", "cardtrait.exhaust"],
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class WaveCharge : Card
{

	public override string Name()
	{
		return "Wave Charge";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = 2,
			exhaust = true,
			description = upgrade switch {
				Upgrade.None => Loc.T("card.WaveCharge.desc", "Add a <c=card>Wave Beam</c> to your hand."),
				Upgrade.A => Loc.T("card.WaveCharge.desc.A", "Add a <c=card>Wave Beam A</c> to your hand."),
				Upgrade.B => Loc.T("card.WaveCharge.desc.B", "Add two <c=card>Wave Beam</c>s to your draw pile.")
			}
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return this.upgrade switch {
			Upgrade.None => [
				new AAddCard() { card = new WaveBeam(), destination = CardDestination.Hand }
			],
			Upgrade.A => [
				new AAddCard() { card = new WaveBeam() { upgrade = Upgrade.A }, destination = CardDestination.Hand }
			],
			Upgrade.B => [
				new AAddCard() { card = new WaveBeam(), destination = CardDestination.Deck, amount = 2, insertRandomly = true }
			]
		};
	}
}
