/*
 * Defines a card that gives the player 2 overdrive at every upgrade level; upgrade A lowers cost
 * from 2 to 1, and B keeps cost 2 but clears exhaust.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective

[CardMeta(deck = Deck.peri, rarity = Rarity.common, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class Overpower: Card
{
    public override string Name() => "Overpower";

    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 2,
                Upgrade.A => 1,
                Upgrade.B => 2
            },
            exhaust = upgrade switch
            {
                Upgrade.None => true,
                Upgrade.A => true,
                Upgrade.B => false
            },
            artTint = "b959d9",
            art = Spr.cards_Overpower
        };

    // The action list does not vary with upgrade; the levels differ only in GetData.
    public override List<CardAction> GetActions(State s, Combat c)
        => new() { new AStatus { status = Status.overdrive, statusAmount = 2, targetPlayer = true } };
}
