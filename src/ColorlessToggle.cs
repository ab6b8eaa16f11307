/*
 * Defines two colorless cards that trade in shield and evade. DefensiveMode grants one of each on
 * every upgrade. Its upgrades change only cost and exhaust: A costs 0, and B no longer exhausts.
 * AdaptabilityCard is floppable, and its flipped state picks which of the two statuses applies.
 * The other status is built but disabled, and flipped also swaps the card art. Upgrade A makes
 * Adaptability free, and B doubles its amount.
 */
using System;
using System.Collections.Generic;

[CardMeta(deck = Deck.colorless, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class DefensiveMode : Card
{
    public override string Name()
    {
        return "Defensive Mode";
    }

    // Cost is 1, 0 or 1 and exhaust is true, true or false. A and B each improve a different
    // property.
    public override CardData GetData(State state)
    {
        return new CardData
        {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 1,
                _ => throw new ArgumentOutOfRangeException()
            },
            exhaust = upgrade switch
            {
                Upgrade.None => true,
                Upgrade.A => true,
                Upgrade.B => false,
                _ => throw new ArgumentOutOfRangeException()
            }
        };
    }

    // All three branches are identical, so every gameplay change from upgrading lives in GetData.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 },
                new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1 }
            },
            Upgrade.A => new()
            {
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 },
                new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1 }
            },
            Upgrade.B => new()
            {
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 },
                new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1 }
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}

[CardMeta(deck = Deck.colorless, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class AdaptabilityCard : Card
{
    public override string Name()
    {
        return "Adaptability";
    }

    // The art follows the current flipped value, so the picture matches whichever half of the card
    // is active.
    public override CardData GetData(State state)
    {
        return new CardData
        {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 1,
                _ => throw new ArgumentOutOfRangeException()
            },
            floppable = true,
            art = flipped ? Spr.cards_Adaptability_Flipped : Spr.cards_Adaptability,
            artTint = "ffffff"
        };
    }

    // Both halves are always in the list, and flipped disables one of them. For example, unflipped
    // B applies 2 shield with the evade action disabled, and flipped B applies 2 evade instead.
    // ADummyAction sits between the halves in every branch.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1, disabled = flipped },
                new ADummyAction(),
                new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1, disabled = !flipped }
            },
            Upgrade.A => new()
            {
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1, disabled = flipped },
                new ADummyAction(),
                new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1, disabled = !flipped }
            },
            Upgrade.B => new()
            {
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 2, disabled = flipped },
                new ADummyAction(),
                new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 2, disabled = !flipped }
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
