/*
 * Defines a one-cost card that moves the player ship 2 steps and then attacks for base 1; upgrade
 * B adds a second attack and upgrade A makes the card flippable.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective
// ReSharper disable StringLiteralTypo

[CardMeta(deck = Deck.peri, rarity = Rarity.common, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class Lunge : Card
{
    public override string Name() => "Lunge";

    // Art follows the flipped field, so a flipped card shows the left-scoot sprite; only A sets
    // flippable.
    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            art = flipped ? Spr.cards_ScootLeft : Spr.cards_ScootRight,
            flippable = upgrade == Upgrade.A
        };

    // The move comes before the attack in every branch, so each shot fires from the new position.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AMove { dir = 2, targetPlayer = true }, new AAttack { damage = GetDmg(s, 1) }},
            Upgrade.A => new() { new AMove { dir = 2, targetPlayer = true }, new AAttack { damage = GetDmg(s, 1) } },
            Upgrade.B => new() { new AMove { dir = 2, targetPlayer = true }, new AAttack { damage = GetDmg(s, 1) }, new AAttack { damage = GetDmg(s, 1) } }
        };
}
