/*
 * Defines a one-cost common card that moves the player, attacks, and then moves partway back.
 * Every variant moves by -2, attacks, then moves by 1, for a net shift of -1 (-2 + 1). B raises
 * the base damage from 2 to 3, and A is the only flippable variant.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

[CardMeta(deck = Deck.riggs, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class Whiplash : Card
{
    public override string Name() { return "Whiplash"; }
    // The art switches between two sprites based on the flipped flag, while flippable is true only
    // for A.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 1,
        artTint = "7a78ff",
        art = flipped ? Spr.cards_Whip2 : Spr.cards_Whip1,
        flippable = upgrade switch
        {
            Upgrade.None => false,
            Upgrade.A => true,
            Upgrade.B => false,
        }
    };
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AMove()
                {
                    // Neither move sets isRandom. The attack sits between the two moves, after the
                    // shift of 2 and before the step back.
                    dir = -2,
                    targetPlayer = true
                },
                new AAttack()
                {
                    damage = GetDmg(s, 2)
                },
                new AMove()
                {
                    dir = 1,
                    targetPlayer = true
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new AMove()
                {
                    dir = -2,
                    targetPlayer = true
                },
                new AAttack()
                {
                    damage = GetDmg(s, 2)
                },
                new AMove()
                {
                    dir = 1,
                    targetPlayer = true
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AMove()
                {
                    dir = -2,
                    targetPlayer = true
                },
                new AAttack()
                {
                    damage = GetDmg(s, 3)
                },
                new AMove()
                {
                    dir = 1,
                    targetPlayer = true
                }
            }
        };
    }
}
