/*
 * Defines a one-cost card that moves the player ship 2 steps in the negative direction and then
 * grants tempShield, with upgrade A doubling the tempShield from 1 to 2.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective
// ReSharper disable StringLiteralTypo

[CardMeta(deck = Deck.peri, rarity = Rarity.common, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class Feint : Card
{
    public override string Name() => "Feint";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            art = Spr.cards_ScootLeft
        };

    // Upgrade B first gives the player 1 evade, then moves only 1 step in the negative direction,
    // then adds 1 tempShield; negative dir runs opposite to the positive moves used by cards such
    // as Barrage.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AMove { dir = -2, targetPlayer = true }, new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = 1 } },
            Upgrade.A => new() { new AMove { dir = -2, targetPlayer = true }, new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = 2 } },
            Upgrade.B => new() { new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1 }, new AMove { dir = -1, targetPlayer = true }, new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = 1 } }
        };
}
