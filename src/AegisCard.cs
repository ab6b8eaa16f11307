/*
 * Defines a colorless card whose temp-shield gain grows with each play. The amount comes from the
 * instance field value, which starts at 1. GetActions grants that amount to the player.
 * AfterWasPlayed then raises it for every upgrade except B. GetData reads the same field, so the
 * text always shows the next amount. Cost falls from 2 to 1 to 0 across None, A and B, and the
 * card always exhausts.
 */
using System;
using System.Collections.Generic;

[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class AegisCard : Card
{
    // Per-instance counter shared by GetData, GetActions and AfterWasPlayed. For example, three
    // plays of a non-B copy grant 1, then 2, then 3.
    public int value = 1;
    public override string Name()
    {
        return "Aegis";
    }

    public override CardData GetData(State state)
    {
        CardData data = new CardData {
            cost = upgrade switch
            {
                Upgrade.None => 2,
                Upgrade.A => 1,
                Upgrade.B => 0,
                _ => throw new ArgumentOutOfRangeException()
            },
            description = (upgrade switch
                {
                    Upgrade.B => Loc.T("card.AegisCard.desc.B", "Gain {0} <c=status>temp shield</c>.", $"<c=keyword>{value}</c>"),
                    _ => Loc.T("card.AegisCard.desc", "Gain {0} <c=status>temp shield</c>. +1 for every time ever played.", $"<c=keyword>{value}</c>")
                }
            ),
            exhaust = true
        };
        return data;
    }

    public override void AfterWasPlayed(State state, Combat c)
    {
        if (upgrade != Upgrade.B)
        {
            value++;
        }
    }

    public override List<CardAction> GetActions(State s, Combat c)
    {
        return new ()
        {
            new AStatus { status = Status.tempShield, statusAmount = value, targetPlayer = true },
        };
    }
}
