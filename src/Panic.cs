/*
 * Defines a one-cost card that moves the player, gives one shield and fires an attack whose base
 * damage of 0 goes through GetDmg. Upgrade A drops the isRandom flag from the move and makes the
 * card flippable. Upgrade B keeps the random move and adds a second zero-base attack ahead of it.
 */
using System.Collections.Generic;

/// <summary>
/// The metadata marks this card as weirdCard, as Fleetfoot does.
/// </summary>
[CardMeta(deck = Deck.riggs, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, weirdCard = true)]
public class Panic : Card
{
    public override string Name() { return "Panic"; }
    // flippable is true only for A, which is also the only variant whose move does not set
    // isRandom.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 1,
        artTint = "7a78ff",
        art = Spr.cards_Panic,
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
                    // The attack is listed last, after the move and the shield.
                    dir = -2,
                    targetPlayer = true,
                    isRandom = true
                },
                    new AStatus()
                    {
                        targetPlayer = true,
                        status = Status.shield,
                        statusAmount = 1
                    },
                new AAttack()
                {
                    targetPlayer = false,
                    damage = GetDmg(s, 0)
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new AMove()
                {
                    // isRandom is omitted here, unlike in the other two variants.
                    dir = -2,
                    targetPlayer = true
                },
                    new AStatus()
                    {
                        targetPlayer = true,
                        status = Status.shield,
                        statusAmount = 1
                    },
                new AAttack()
                {
                    targetPlayer = false,
                    damage = GetDmg(s, 0)
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AAttack()
                {
                    // B's extra attack is listed first, before the move, and the usual attack
                    // follows the shield, giving two zero-base attacks in total.
                    targetPlayer = false,
                    damage = GetDmg(s, 0)
                },
                new AMove()
                {
                    dir = -2,
                    targetPlayer = true,
                    isRandom = true
                },
                    new AStatus()
                    {
                        targetPlayer = true,
                        status = Status.shield,
                        statusAmount = 1
                    },
                new AAttack()
                {
                    targetPlayer = false,
                    damage = GetDmg(s, 0)
                }
            }
        };
    }
}
