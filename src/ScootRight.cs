/*
 * Defines a one-cost card that moves the player ship 3 steps; upgrade A makes it flippable and
 * shows the left sprite when flipped, and B fires a base-1 attack before the move.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective
// ReSharper disable StringLiteralTypo

[CardMeta(deck = Deck.peri, rarity = Rarity.common, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class ScootRight : Card
{
    public override string Name() => "Scoot";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            art = flipped ? Spr.cards_ScootLeft : Spr.cards_ScootRight,
            flippable = upgrade == Upgrade.A
        };

    // Under B the attack comes first, so it fires from the starting position before the ship
    // moves.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AMove { dir = 3, targetPlayer = true } },
            Upgrade.A => new() { new AMove { dir = 3, targetPlayer = true } },
            Upgrade.B => new() { new AAttack { damage = GetDmg(s, 1) }, new AMove { dir = 3, targetPlayer = true } }
        };
}
