/*
 * Defines a rare attack whose damage scales with the number of cards in hand, counted by
 * GetHandCannonTotal. Each variant shows that count through an AVariableHint before attacking. A
 * draws a card first, and B doubles the damage at a higher cost and exhausts.
 */
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

[CardMeta(deck = Deck.riggs, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class HandCannon : Card
{
    public override string Name() { return "Hand Cannon"; }
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 2,
            Upgrade.A => 2,
            Upgrade.B => 3,
        },
        exhaust = upgrade switch
        {
            Upgrade.None => false,
            Upgrade.A => false,
            Upgrade.B => true,
        },
        art = Spr.cards_HandCannon 
    };
    
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AVariableHint
                {
                    // The hint and the damage each call GetHandCannonTotal separately, both while
                    // this list is being built.
                    handAmount = GetHandCannonTotal(s),
                    hand = true
                },
                new AAttack()
                {
                    damage = GetDmg(s, GetHandCannonTotal(s)),
                    xHint = 1,
                    dialogueSelector = ".riggsHandCannon"
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new ADrawCard()
                {
                    // Every value in this list is computed when GetActions builds it, before this
                    // draw resolves, so the drawn card is not yet in hand.Count. Instead,
                    // GetHandCannonTotal adds 1 for A.
                    count = 1
                },
                new AVariableHint
                {
                    handAmount = GetHandCannonTotal(s),
                    hand = true
                },
                new AAttack()
                {
                    damage = GetDmg(s, GetHandCannonTotal(s)),
                    xHint = 1,
                    dialogueSelector = ".riggsHandCannon"
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AVariableHint
                {
                    // B uses the same count but doubles it for damage, and xHint 2 matches that
                    // multiplier.
                    handAmount = GetHandCannonTotal(s),
                    hand = true
                },
                new AAttack()
                {
                    damage = GetDmg(s, GetHandCannonTotal(s) * 2),
                    xHint = 2,
                    dialogueSelector = ".riggsHandCannon"
                }
            }
        };
    }

    private int GetHandCannonTotal(State s)
    {
        var amount = 0;
        // Outside a combat route the count stays 0. In combat it is one less than the hand size: a
        // hand of 5 gives 4, which becomes 5 for A and a base damage of 8 for B.
        if (s.route is Combat c) amount = c.hand.Count - 1;
        if (upgrade == Upgrade.A)
            amount += 1;
        return amount;
    }
}
