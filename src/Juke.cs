/*
 * Defines a free card that moves the player with isRandom set. The distance is 3 for the base, 4
 * for A and 2 for B, and B also grants one evade.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

[CardMeta(deck = Deck.riggs, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class Juke : Card
{
    public override string Name() { return "Juke"; }
    // Every variant costs 0 and leaves exhaust unset, so upgrades change only the actions.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 0,
        artTint = "7a78ff",
        art = Spr.cards_Juke
    };
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AMove()
                {
                    dir = -3,
                    targetPlayer = true,
                    isRandom = true
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new AMove()
                {
                    dir = -4,
                    targetPlayer = true,
                    isRandom = true
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AMove()
                {
                    // B trades two spaces of movement for an evade stack, which is queued after
                    // the move.
                    dir = -2,
                    targetPlayer = true,
                    isRandom = true
                },
                    new AStatus()
                    {
                        status = Status.evade,
                        statusAmount = 1,
                        targetPlayer = true
                    }
            }
        };
    }
}
