/*
 * Defines a card that gives the player shield and repairs hull, with the upgrade level choosing
 * both the amounts and the card's cost and flags. None and A give 1 shield and 1 heal, with A
 * cheaper; B gives 2 shield and 4 heal.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective

[CardMeta(deck = Deck.peri, rarity = Rarity.uncommon, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class BattleRepairs : Card
{
    public override string Name() => "Battle Repair";

    // Each flag is switched per upgrade: None and A set exhaust, while B clears exhaust and
    // instead sets singleUse and retain. Cost drops from 2 to 1 only under A.
    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 2,
                Upgrade.A => 1,
                Upgrade.B => 2
            },
            art = Spr.cards_Repairs,
            artTint = "77ff85",
            exhaust = upgrade switch
            {
                Upgrade.None => true,
                Upgrade.A => true,
                Upgrade.B => false
            },
            singleUse = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => false,
                Upgrade.B => true
            },
            retain = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => false,
                Upgrade.B => true
            }
        };

    // In every branch the shield status is applied before the heal, and both amounts are fixed
    // numbers that do not pass through GetDmg.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 }, new AHeal { healAmount = 1, targetPlayer = true } },
            Upgrade.A => new() { new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 }, new AHeal { healAmount = 1, targetPlayer = true } },
            Upgrade.B => new() { new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 2 }, new AHeal { healAmount = 4, targetPlayer = true } }
        };
}
