/*
 * Defines a rare card that exhausts and gives the player one stack of the ace status when played.
 * Upgrade A lowers the cost from 3 to 2. Upgrade B keeps cost 3 but also grants 2 evade.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.riggs, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class Ace : Card
{
    public override string Name() { return "Ace"; }
    // Cost comes from a switch expression with no discard arm, so an upgrade value other than
    // None, A or B would throw at runtime. Exhaust is set to true for all three variants.
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 3,
            Upgrade.A => 2,
            Upgrade.B => 3,
        },
        exhaust = true,
        artTint = "7a78ff",
        art = Spr.cards_Ace
    };

    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AStatus()
                {
                    status = Status.ace,
                    statusAmount = 1,
                    targetPlayer = true
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new AStatus()
                {
                    status = Status.ace,
                    statusAmount = 1,
                    targetPlayer = true
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AStatus()
                {
                    // Only B's list has a second action, and its ace stack is queued ahead of the
                    // evade.
                    status = Status.ace,
                    statusAmount = 1,
                    targetPlayer = true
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
