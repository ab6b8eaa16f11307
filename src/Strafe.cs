/*
 * Defines a rare card that exhausts and applies the strafe status to the player: one stack for the
 * base and A variants, two for B.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.riggs, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class Strafe : Card
{
    public override string Name() { return "Strafe"; }
    // Upgrade A only lowers the cost from 4 to 3. B keeps cost 4 and still exhausts, raising the
    // stack count instead.
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 4,
            Upgrade.A => 3,
            Upgrade.B => 4,
        },
        exhaust = true,
        artTint = "7a78ff",
        art = Spr.cards_Strafe
    };
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AStatus()
                {
                    // The base and A variants build identical actions.
                    status = Status.strafe,
                    statusAmount = 1,
                    targetPlayer = true
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new AStatus()
                {
                    status = Status.strafe,
                    statusAmount = 1,
                    targetPlayer = true
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AStatus()
                {
                    // The double stack is B's only change from the base card.
                    status = Status.strafe,
                    statusAmount = 2,
                    targetPlayer = true
                }
            }
        };
    }
}
