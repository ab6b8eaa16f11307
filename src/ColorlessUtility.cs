/*
 * Defines two exhausting colorless cards. AIOverflowCard costs 0 and queues ASearchForColor
 * actions that target colorless-deck cards while passing its own uuid as the one to ignore. A
 * grants 1 energy before the search. B runs one search on the draw pile and then a second on the
 * discard pile. IFrameCard costs 1 and hurts the player before granting perfectShield. It ends the
 * turn except on A, and B doubles both the hurt and the shield.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[CardMeta(deck = Deck.colorless, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class AIOverflowCard : Card
{
    public override string Name()
    {
        return "AI Overflow";
    }

    // The description text is picked per upgrade and describes the actions built in GetActions, so
    // the two switches must change together.
    public override CardData GetData(State state)
    {
        return new CardData
        {
            cost = 0,
            description = upgrade switch
            {
                Upgrade.None => Loc.T("card.AIOverflowCard.desc", "Draw every <c=colorless>CAT</c> card in the <c=keyword>draw pile</c>."),
                Upgrade.A => Loc.T("card.AIOverflowCard.desc.A", "Gain 1 <c=energy>energy</c>, then draw every <c=colorless>CAT</c> card in the <c=keyword>draw pile</c>."),
                Upgrade.B => Loc.T("card.AIOverflowCard.desc.B", "Draw every <c=colorless>CAT</c> card in the <c=keyword>draw and discard piles</c>."),
                _ => throw new ArgumentOutOfRangeException()
            },
            exhaust = true
        };
    }

    // Every search passes this card's own uuid as uuidToIgnore and uses the same deck and amount.
    // Upgrades add actions around the search rather than changing it.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new ASearchForColor()
                {
                    uuidToIgnore = this.uuid,
                    deck = Deck.colorless,
                    amount = 10,
                    showSpecificTooltip = false,
                    omitFromTooltips = true,
                    from = CardDestination.Deck
                },
            },
            Upgrade.A => new()
            {
                new AEnergy()
                {
                    // The energy gain is queued before the search, so it resolves first.
                    changeAmount = 1
                },
                new ASearchForColor()
                {
                    uuidToIgnore = this.uuid,
                    deck = Deck.colorless,
                    amount = 10,
                    showSpecificTooltip = false,
                    omitFromTooltips = true,
                    from = CardDestination.Deck
                },
            },
            Upgrade.B => new()
            {
                new ASearchForColor()
                {
                    // The two searches differ only in from. The draw-pile search is queued ahead
                    // of the discard-pile search.
                    uuidToIgnore = this.uuid,
                    deck = Deck.colorless,
                    amount = 10,
                    showSpecificTooltip = false,
                    omitFromTooltips = true,
                    from = CardDestination.Deck
                },
                new ASearchForColor()
                {
                    uuidToIgnore = this.uuid,
                    deck = Deck.colorless,
                    amount = 10,
                    showSpecificTooltip = false,
                    omitFromTooltips = true,
                    from = CardDestination.Discard
                },
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}

[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class IFrameCard : Card
{
    public override string Name()
    {
        return "I Frames";
    }

    public override CardData GetData(State state)
    {
        return new CardData
        {
            cost = 1,
            exhaust = true,
        };
    }

    // Hurt always comes before perfectShield in the list. None and B finish with AEndTurn, and A
    // drops it while keeping the 1 hurt and 1 perfectShield.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new AHurt { targetPlayer = true, hurtAmount = 1 },
                new AStatus { targetPlayer = true, status = Status.perfectShield, statusAmount = 1 },
                new AEndTurn(),
            },
            Upgrade.A => new()
            {
                new AHurt { targetPlayer = true, hurtAmount = 1 },
                new AStatus { targetPlayer = true, status = Status.perfectShield, statusAmount = 1 },
            },
            Upgrade.B => new()
            {
                new AHurt { targetPlayer = true, hurtAmount = 2 },
                new AStatus { targetPlayer = true, status = Status.perfectShield, statusAmount = 2 },
                new AEndTurn(),
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
