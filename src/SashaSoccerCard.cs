/*
 * Defines an exhausting card for the sasha deck that spawns a Football. Upgrade A drops the cost
 * from 1 to 0. Upgrade B keeps cost 1 and also gives the player one droneShift after the spawn.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.sasha)]
public class SashaSoccerCard : Card
{
	public override string Name()
		=> "Sport Orb";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
				_ => throw new ArgumentOutOfRangeException()
			},
			artTint = "ffffff",
			exhaust = true,
			art = Spr.cards_sportorb
		};
	

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.None => [new ASpawn { thing = new Football() }],
		Upgrade.A => [new ASpawn { thing = new Football() }],
		Upgrade.B => [new ASpawn { thing = new Football() }, new AStatus { status = Status.droneShift, statusAmount = 1, targetPlayer = true }],
		_ => throw new ArgumentOutOfRangeException()
	};
}
