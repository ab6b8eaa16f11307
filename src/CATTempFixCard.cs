/*
 * Defines a zero-cost colorless card that gives the player temporaryCheap status. Upgrades change
 * how the card behaves rather than its cost. A adds retain. B exhausts, turns buoyant and doubles
 * the status to 2. The play effect and the card flags are decided in separate switches, so each
 * upgrade must be kept consistent between GetData and GetActions.
 */
using System;
using System.Collections.Generic;

[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class CATTempFixCard : Card
{
    public override string Name()
    {
        return "Quick Fix";
    }

    public override CardData GetData(State state)
    {
        // Each flag is chosen by its own switch. Adding a new Upgrade value means extending all
        // three switches, or GetData throws ArgumentOutOfRangeException.
        return new CardData {
            cost = 0,
            exhaust = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => false,
                Upgrade.B => true,
                _ => throw new ArgumentOutOfRangeException()
            },
            retain = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => true,
                Upgrade.B => false,
                _ => throw new ArgumentOutOfRangeException()
            },
            buoyant = upgrade switch
            {
                Upgrade.None => false,
                Upgrade.A => false,
                Upgrade.B => true,
                _ => throw new ArgumentOutOfRangeException()
            }
        };
    }

    public override List<CardAction> GetActions(State s, Combat c)
    {
        // None and A build identical action lists. The only gameplay difference between them is
        // the retain flag set in GetData.
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new AStatus { status = Status.temporaryCheap, statusAmount = 1, targetPlayer = true }
            },
            Upgrade.A => new()
            {
                new AStatus { status = Status.temporaryCheap, statusAmount = 1, targetPlayer = true }
            },
            Upgrade.B => new()
            {
                new AStatus { status = Status.temporaryCheap, statusAmount = 2, targetPlayer = true }
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
