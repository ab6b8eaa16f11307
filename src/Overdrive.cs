/*
 * Defines a card that gives the player 1 overdrive at every upgrade level; upgrades change only
 * its data, with A costing 0 and B keeping cost 1 but setting retain.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective

[CardMeta(deck = Deck.peri, rarity = Rarity.common, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class Overdrive : Card
{
    public override string Name() => "Escalate";

    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 1
            },
            retain = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => false,
                Upgrade.B => true
            },
            artTint = "b959d9",
            art = Spr.cards_Overdrive
        };

    // The action ignores upgrade, so all three levels apply the same single overdrive stack.
    public override List<CardAction> GetActions(State s, Combat c)
        => new() { new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = true } };
}
