/*
 * Defines a zero-cost retained card that moves the player ship: None moves 1 step, A moves 2, and
 * B draws one card before a 1-step move.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective
// ReSharper disable StringLiteralTypo

[CardMeta(deck = Deck.peri, rarity = Rarity.uncommon, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class Sidestep : Card
{
    public override string Name() => "Sidestep";

    // Cost, retain and art are the same at every upgrade level; only the action list changes.
    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            retain = true,
            art = Spr.cards_ScootRight
        };

    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AMove { dir = 1, targetPlayer = true } },
            Upgrade.A => new() { new AMove { dir = 2, targetPlayer = true } },
            Upgrade.B => new() { new ADrawCard() { count = 1 }, new AMove { dir = 1, targetPlayer = true } }
        };
}
