/*
 * Defines a one-cost colorless card that is always retained and gives the player timeStop. A stops
 * the card from exhausting. B keeps the exhaust but doubles timeStop to 2. None and A build
 * identical actions.
 */
using System;
using System.Collections.Generic;

[CardMeta(deck = Deck.colorless, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class TimestopCard : Card
{
    public override string Name()
    {
        return "Time Skip";
    }

    public override CardData GetData(State state)
    {
        // Exhaust is true, false, true by upgrade. Retain is fixed at true for every upgrade.
        return new CardData {
            cost = 1,
            exhaust = upgrade switch
            {
                Upgrade.None => true,
                Upgrade.A => false,
                Upgrade.B => true,
                _ => throw new ArgumentOutOfRangeException()
            },
            retain = true
        };
    }

    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new AStatus { status = Status.timeStop, statusAmount = 1, targetPlayer = true }
            },
            Upgrade.A => new()
            {
                new AStatus { status = Status.timeStop, statusAmount = 1, targetPlayer = true }
            },
            Upgrade.B => new()
            {
                new AStatus { status = Status.timeStop, statusAmount = 2, targetPlayer = true }
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
