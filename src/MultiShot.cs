/*
 * Defines a one-cost card that fires several fast attacks at baseDamage: two for None, three for
 * A, and two piercing for B.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective

[CardMeta(deck = Deck.peri, rarity = Rarity.common, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class MultiShot : Card
{
    // Shared base damage passed to GetDmg for every attack in every upgrade branch.
    private const int baseDamage = 1;
    public override string Name() => "Multi Shot";

    public override CardData GetData(State state)
        => new()
        {
            cost = 1,
            art = Spr.cards_MultiShot
        };

    // Only the first attack in each list shows in tooltips, since the rest set omitFromTooltips.
    // Under B both attacks carry piercing, the hidden one included.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AAttack { damage = GetDmg(s, baseDamage), fast = true }, new AAttack { damage = GetDmg(s, baseDamage), fast = true, omitFromTooltips = true } },
            Upgrade.A => new() { new AAttack { damage = GetDmg(s, baseDamage), fast = true }, new AAttack { damage = GetDmg(s, baseDamage), fast = true, omitFromTooltips = true }, new AAttack { damage = GetDmg(s, baseDamage), fast = true, omitFromTooltips = true } },
            Upgrade.B => new() { new AAttack { damage = GetDmg(s, baseDamage), fast = true, piercing = true }, new AAttack { damage = GetDmg(s, baseDamage), fast = true, piercing = true, omitFromTooltips = true } }
        };
}
