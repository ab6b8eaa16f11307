/*
 * Defines a fast attack card: None fires two fast attacks at base 2, A fires two at base 3, and B
 * fires a single base-2 attack from a cheaper card flagged infinite.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective

[CardMeta(deck = Deck.peri, rarity = Rarity.common, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class BigGun : Card
{
    public override string Name() => "Multi Blast";

    // Cost and infinite both switch on upgrade, and only B changes either one, giving cost 1 and
    // infinite true.
    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 2,
                Upgrade.A => 2,
                Upgrade.B => 1
            },
            art = Spr.cards_MultiBlast,
            infinite = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => false,
                Upgrade.B => true
            }
        };

    // The second attack in each two-shot list sets omitFromTooltips, so the preview lists a single
    // attack.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AAttack { damage = GetDmg(s, 2), fast = true }, new AAttack { damage = GetDmg(s, 2), fast = true, omitFromTooltips = true }},
            Upgrade.A => new() { new AAttack { damage = GetDmg(s, 3), fast = true }, new AAttack { damage = GetDmg(s, 3), fast = true, omitFromTooltips = true }},
            Upgrade.B => new() { new AAttack { damage = GetDmg(s, 2), fast = true }}
        };
}
