/*
 * Defines an exhausting attack card whose onKillActions raise the player's max hull by 1 and heal
 * 1. GetUpgradeDamage and GetPiercing supply per-upgrade values that both the description in
 * GetData and the attack in GetActions read, so the shown damage and the real attack agree.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective
// ReSharper disable SuggestVarOrType_BuiltInTypes

[CardMeta(deck = Deck.eunice, rarity = Rarity.rare, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class HealthCannon : Card
{
    public override string Name() => "Pillage and Plunder";

    // The piercing wording is chosen only under B; both strings format the GetDmg result into {0},
    // from base 3 under B and base 2 otherwise. Cost drops from 3 to 1 only under A.
    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 3,
                Upgrade.A => 1,
                Upgrade.B => 3
            },
            art = Spr.cards_DrakeTech,
            exhaust = true,
            description = upgrade == Upgrade.B ? Loc.T("card.HealthCannon.desc.B", "<c=keyword>Piercing</c> attack for {0} damage. If it kills, <c=hull>gain 1 max hull</c>.", $"{GetDmg(state, GetUpgradeDamage())}") : Loc.T("card.HealthCannon.desc", "Attack for {0} damage. If it kills, <c=hull>gain 1 max hull</c>.", $"{GetDmg(state, GetUpgradeDamage())}")
        };

    private int GetUpgradeDamage() => upgrade switch
    {
        Upgrade.None => 2,
        Upgrade.A => 2,
        Upgrade.B => 3
    };

    private bool GetPiercing() => upgrade switch
    {
        Upgrade.None => false,
        Upgrade.A => false,
        Upgrade.B => true
    };

    // onKillActions lists AHullMax before AHeal, both aimed at the player.
    public override List<CardAction> GetActions(State s, Combat c)
        => new() { new AAttack() { damage = GetDmg(s, GetUpgradeDamage()), piercing = GetPiercing(), onKillActions = new(){new AHullMax() { amount = 1, targetPlayer = true }, new AHeal() { healAmount = 1, targetPlayer = true }}}};
}
