/*
 * Defines an exhausting card that builds one ASearchForColor action for every value of the Deck
 * enum, each fetching one card of that color. The upgrade picks the pile to search: the draw pile
 * for the base, the discard pile for A and the exhaust pile for B, matching the description text.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using System.Linq;

[CardMeta(deck = Deck.riggs, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class SecondOpinions : Card
{
    public override string Name() { return "Second Opinions"; }
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 0,
            Upgrade.A => 0,
            Upgrade.B => 1,
        },
        description = upgrade switch
        {
            Upgrade.None => Loc.T("card.SecondOpinions.desc", "Draw 1 card of each color from the <c=keyword>draw pile</c>."),
            Upgrade.A => Loc.T("card.SecondOpinions.desc.a", "Draw 1 card of each color from the <c=keyword>discard pile</c>."),
            Upgrade.B => Loc.T("card.SecondOpinions.desc.b", "Draw 1 card of each color from the <c=keyword>exhaust pile</c>."),
        },
        exhaust = true
    };
    public override List<CardAction> GetActions(State s, Combat c)
    {
        var actions = new List<CardAction>();
        // Enum.GetValues yields every Deck member, so the number of actions equals the number of
        // members in Deck.
        foreach (Deck deck in Enum.GetValues(typeof(Deck)))
        {
            // uuidToIgnore is set to this card's own uuid so that the search skips it. The two
            // tooltip flags keep these per-color actions out of the tooltips.
            var action = new ASearchForColor
            {
                uuidToIgnore = uuid,
                deck = deck,
                amount = 1,
                showSpecificTooltip = false,
                omitFromTooltips = true,
                from = upgrade switch
                {
                    Upgrade.None => CardDestination.Deck,
                    Upgrade.A => CardDestination.Discard,
                    Upgrade.B => CardDestination.Exhaust,
                }
            };
            actions.Add(action);
        }

        return actions;
    }
}
