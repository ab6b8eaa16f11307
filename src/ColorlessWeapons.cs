/*
 * Defines two colorless attack cards. JackOfAllTrades costs 2 and pairs a 1-damage attack with
 * shield and evade for the player. A raises both statuses to 2. B keeps them at 1 and adds 1
 * droneShift and a heat change of -1. JustABigAttackCard is marked unreleased in its meta. It
 * costs 3 and makes a single attack: 7 damage, 7 piercing on A, or 10 on B.
 */
using System;
using System.Collections.Generic;

[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class JackOfAllTrades : Card
{
    public override string Name()
    {
        return "Jack of All Trades";
    }

    public override CardData GetData(State state)
    {
        return new CardData
        {
            cost = 2,
            art = Spr.cards_Cannon,
            artTint = "ff3366",
        };
    }

    // Every upgrade keeps the same base damage of 1 through GetDmg, so upgrades change only the
    // statuses that follow the attack.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new AAttack { damage = GetDmg(s, 1) },
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 },
                new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1 }
            },
            Upgrade.A => new()
            {
                new AAttack { damage = GetDmg(s, 1) },
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 2 },
                new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 2 }
            },
            Upgrade.B => new()
            {
                new AAttack { damage = GetDmg(s, 1) },
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 },
                new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1 },
                new AStatus { targetPlayer = true, status = Status.droneShift, statusAmount = 1 },
                new AStatus { targetPlayer = true, status = Status.heat, statusAmount = -1 }
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}

/// <summary>
/// The meta sets unreleased = true, while the card itself is otherwise a complete three-upgrade
/// card.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, unreleased = true, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class JustABigAttackCard : Card
{
    public override string Name()
    {
        return "Just A Big Attack";
    }

    public override CardData GetData(State state)
    {
        return new CardData
        {
            cost = 3
        };
    }

    // A keeps the base damage of 7 and adds piercing. B raises the base to 10 without piercing.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new AAttack { damage = GetDmg(s, 7) },
            },
            Upgrade.A => new()
            {
                new AAttack { damage = GetDmg(s, 7), piercing = true },
            },
            Upgrade.B => new()
            {
                new AAttack { damage = GetDmg(s, 10) },
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
