/*
 * Builds a five-action volley of attack, move the player ship, attack, move again, attack, with
 * all three attacks flagged fast. Upgrade A raises the middle shot's base damage from 1 to 3, and
 * upgrade B doubles the distance of each move.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective

[CardMeta(deck = Deck.peri, rarity = Rarity.uncommon, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class Barrage: Card
{
    public override string Name() => "Barrage";

    // Cost stays at 2 for every upgrade level; only the action list varies.
    public override CardData GetData(State state)
        => new()
        {
            cost = 2,
            art = Spr.cards_ScootRight
        };

    // Only the first attack and the first move show in tooltips, because the repeats set
    // omitFromTooltips. Under B, two moves of dir 2 leave the ship 4 units in the positive
    // direction from its start, against 2 units for None and A.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AAttack { damage = GetDmg(s, 1), fast = true }, new AMove { dir = 1, targetPlayer = true }, new AAttack { damage = GetDmg(s, 1), fast = true, omitFromTooltips = true }, new AMove { dir = 1, targetPlayer = true, omitFromTooltips = true }, new AAttack { damage = GetDmg(s, 1), fast = true, omitFromTooltips = true }},
            Upgrade.A => new() { new AAttack { damage = GetDmg(s, 1), fast = true }, new AMove { dir = 1, targetPlayer = true }, new AAttack { damage = GetDmg(s, 3), fast = true, omitFromTooltips = true }, new AMove { dir = 1, targetPlayer = true, omitFromTooltips = true }, new AAttack { damage = GetDmg(s, 1), fast = true, omitFromTooltips = true }},
            Upgrade.B => new() { new AAttack { damage = GetDmg(s, 1), fast = true }, new AMove { dir = 2, targetPlayer = true }, new AAttack { damage = GetDmg(s, 1), fast = true, omitFromTooltips = true }, new AMove { dir = 2, targetPlayer = true, omitFromTooltips = true }, new AAttack { damage = GetDmg(s, 1), fast = true, omitFromTooltips = true }}
        };
}
