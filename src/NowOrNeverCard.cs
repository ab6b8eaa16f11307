/*
 * Defines a card that grants 3 evade and also applies loseEvadeNextTurn to the player. All three
 * variants build the same two actions. Upgrades change only the card data: A costs 0, and B no
 * longer exhausts.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.riggs, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class NowOrNeverCard : Card
{
    public override string Name() { return "Now Or Never"; }
    // Uses a target-typed new() for CardData. Cost is 1 except for A, which costs 0, and exhaust
    // is true except for B.
    public override CardData GetData(State state) => new()
    {
        cost = upgrade switch
        {
            Upgrade.None => 1,
            Upgrade.A => 0,
            Upgrade.B => 1,
        },
        artTint = "7a78ff",
        art = Spr.cards_Zoom,
        exhaust = upgrade switch
        {
            Upgrade.None => true,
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
                new AStatus()
                {
                    // The evade stack is queued before the loseEvadeNextTurn stack, and their
                    // amounts, 3 and 1, are the same in every variant.
                    targetPlayer = true,
                    status = Status.evade,
                    statusAmount = 3
                },
                new AStatus()
                {
                    targetPlayer = true,
                    status = Status.loseEvadeNextTurn,
                    statusAmount = 1
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new AStatus()
                {
                    targetPlayer = true,
                    status = Status.evade,
                    statusAmount = 3
                },
                new AStatus()
                {
                    targetPlayer = true,
                    status = Status.loseEvadeNextTurn,
                    statusAmount = 1
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AStatus()
                {
                    // B repeats the base actions exactly; its only difference is that the card is
                    // kept instead of exhausted.
                    targetPlayer = true,
                    status = Status.evade,
                    statusAmount = 3
                },
                new AStatus()
                {
                    targetPlayer = true,
                    status = Status.loseEvadeNextTurn,
                    statusAmount = 1
                }
            }
        };
    }
}
