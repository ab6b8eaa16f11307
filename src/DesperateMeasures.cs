/*
 * Defines a zero-cost exhausting card that stacks shield and tempShield on the player at the price
 * of heat. Upgrade A keeps the same shields but cuts heat from 3 to 1; B raises shield to 2 and
 * tempShield to 3 while heat rises to 4.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective

[CardMeta(deck = Deck.eunice, rarity = Rarity.common, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class DesperateMeasures : Card
{
    public override string Name() => "Desperate Measures";

    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            art = Spr.cards_DesperateMeasures,
            exhaust = true
        };

    // All three statuses target the player ship and none pass through GetDmg; in every branch heat
    // is applied last, after both shields.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AStatus { status = Status.shield, statusAmount = 1, targetPlayer = true }, new AStatus { status = Status.tempShield, statusAmount = 2, targetPlayer = true }, new AStatus { targetPlayer = true, status = Status.heat, statusAmount = 3 } },
            Upgrade.A => new() { new AStatus { status = Status.shield, statusAmount = 1, targetPlayer = true }, new AStatus { status = Status.tempShield, statusAmount = 2, targetPlayer = true }, new AStatus { targetPlayer = true, status = Status.heat, statusAmount = 1 } },
            Upgrade.B => new() { new AStatus { status = Status.shield, statusAmount = 2, targetPlayer = true }, new AStatus { status = Status.tempShield, statusAmount = 3, targetPlayer = true }, new AStatus { targetPlayer = true, status = Status.heat, statusAmount = 4 } }
        };
}
