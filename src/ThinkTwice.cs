/*
 * Defines a free card that discards and then draws: 5 cards for the base, 7 for A, and 3 for B,
 * which in exchange does not exhaust.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.riggs, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class ThinkTwice : Card
{
    public override string Name() { return "Think Twice"; }
    // Cost is 0 for every upgrade, and exhaust is the only field that depends on the upgrade.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 0,
        exhaust = upgrade switch
        {
            Upgrade.None => true,
            Upgrade.A => true,
            Upgrade.B => false,
        },
        art = Spr.cards_ThinkTwice
    };

    public override List<CardAction> GetActions(State s, Combat c)
    {
        // ADiscard is listed before ADrawCard in every variant, so the discard is queued ahead of
        // the draw. ADiscard is built here with no fields set.
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new ADiscard(),
                new ADrawCard
                {
                    count = 5
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new ADiscard(),
                new ADrawCard()
                {
                    count = 7
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new ADiscard(),
                new ADrawCard()
                {
                    count = 3
                }
            }
        };
    }
}
