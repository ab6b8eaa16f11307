/*
 * Defines a two-cost common card that grants the player evade: 2 stacks for the base, 3 for A, and
 * for B 2 stacks preceded by a move of 2 with isRandom set.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.riggs, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class Scramble : Card
{
    public override string Name() { return "Scramble"; }
    // The cost switch returns 2 for every upgrade, so upgrading never changes the price.
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 2,
            Upgrade.A => 2,
            Upgrade.B => 2,
        },
        artTint = "7a78ff",
        art = Spr.cards_Dodge
    };
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AStatus()
                {
                    // The base and A variants differ only in statusAmount.
                    status = Status.evade,
                    statusAmount = 2,
                    targetPlayer = true
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 3,
                    targetPlayer = true
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AMove()
                {
                    // B is the only variant that moves the player, and its move is listed before
                    // the evade grant.
                    dir = -2,
                    targetPlayer = true,
                    isRandom = true
                },
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 2,
                    targetPlayer = true
                }
            }
        };
    }
}
