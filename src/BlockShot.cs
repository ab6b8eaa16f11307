/*
 * Defines a one-cost card in the dizzy deck that attacks and then gives the player a shield
 * status. The upgrade picks the damage, the shield kind and the amount. It also picks whether the
 * art keeps its tint.
 */
using System;
using System.Collections.Generic;

[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class BlockShot : Card
{
    public override string Name()
    {
        return "Block Shot";
    }

    public override CardData GetData(State state)
    {
        // Upgrade A sets artTint to null, while None and B share the same hex tint.
        return new CardData {
            cost = 1,
            art = Spr.cards_BlockShot,
            artTint = upgrade switch
            {
                Upgrade.None => "e20fc2",
                Upgrade.A => null,
                Upgrade.B => "e20fc2",
                _ => throw new ArgumentOutOfRangeException()
            }
        };
    }

    public override List<CardAction> GetActions(State s, Combat c)
    {
        // Damage goes through GetDmg with a base of 1, 1 or 2. Only A trades temp shield for
        // regular shield, and B raises the temp shield amount to 3.
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new AAttack { damage = GetDmg(s, 1) },
                new AStatus { status = Status.tempShield, statusAmount = 1, targetPlayer = true }
            },
            Upgrade.A => new()
            {
                new AAttack { damage = GetDmg(s, 2) },
                new AStatus { status = Status.shield, statusAmount = 1, targetPlayer = true }
            },
            Upgrade.B => new()
            {
                new AAttack { damage = GetDmg(s, 1) },
                new AStatus { status = Status.tempShield, statusAmount = 3, targetPlayer = true }
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
