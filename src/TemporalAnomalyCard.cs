/*
 * Defines a two-cost colorless card that attacks and then gives the player missingCat status. A
 * raises the base damage from 5 to 7. B keeps 7 but first draws three cards and doubles the
 * missingCat amount to 2.
 */
using System;
using System.Collections.Generic;

[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class TemporalAnomalyCard : Card
{
    public override string Name()
    {
        return "Temporal Anomaly";
    }

    public override CardData GetData(State state)
    {
        return new CardData {
            cost = 2
        };
    }

    public override List<CardAction> GetActions(State s, Combat c)
    {
        // Order matters on B: the three draws are queued first, then the attack, then the status.
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new AAttack { damage = GetDmg(s, 5) },
                new AStatus { status = Status.missingCat, statusAmount = 1, targetPlayer = true }
            },
            Upgrade.A => new()
            {
                new AAttack { damage = GetDmg(s, 7) },
                new AStatus { status = Status.missingCat, statusAmount = 1, targetPlayer = true }
            },
            Upgrade.B => new()
            {
                new ADrawCard { count = 3 },
                new AAttack { damage = GetDmg(s, 7) },
                new AStatus { status = Status.missingCat, statusAmount = 2, targetPlayer = true }
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
