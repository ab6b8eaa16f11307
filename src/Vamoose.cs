/*
 * Defines an exhausting uncommon card that moves the player 3 with isRandom set and then grants
 * evade: 4 stacks for the base and A, 6 for B. Upgrade A only lowers the cost from 3 to 2.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

[CardMeta(deck = Deck.riggs, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class Vamoose : Card
{
    public override string Name() { return "Vamoose"; }
    // Exhaust is fixed at true, so the cost switch is the only field that depends on the upgrade.
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 3,
            Upgrade.A => 2,
            Upgrade.B => 3,
        },
        artTint = "7a78ff",
        art = Spr.cards_Vamoose,
        exhaust = true
    };
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AMove()
                {
                    // In every variant the move is listed before the evade grant, and dir is -3
                    // throughout.
                    dir = -3,
                    targetPlayer = true,
                    isRandom = true
                },
                    new AStatus()
                    {
                        status = Status.evade,
                        statusAmount = 4,
                        targetPlayer = true
                    }
            },
            Upgrade.A => new List<CardAction>
            {
                new AMove()
                {
                    // A's actions match the base exactly.
                    dir = -3,
                    targetPlayer = true,
                    isRandom = true
                },
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 4,
                    targetPlayer = true
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AMove()
                {
                    // B differs from the base only in evade, 6 stacks instead of 4.
                    dir = -3,
                    targetPlayer = true,
                    isRandom = true
                },
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 6,
                    targetPlayer = true
                }
            }
        };
    }
}
