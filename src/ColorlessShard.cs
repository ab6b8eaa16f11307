/*
 * Defines two exhausting summon cards that each add a forced card offering to the action queue.
 * ColorlessBooksSummon first grants shard status and then offers cards from the shard deck.
 * ColorlessCATSummon offers only colorless cards. In both, every offered card is made temporary,
 * the offer cannot be skipped, and upgrade B widens the choice from 3 cards to 5. Upgrade A only
 * lowers the cost to 0. The numbers in each description are typed separately from the numbers in
 * GetActions, so the two must be changed together.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Shard-deck summon. It grants shard status and then makes an offering, with a cost of 1, 0 or 1.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class ColorlessBooksSummon : Card
{
    public override string Name()
    {
        return "Books.EXE";
    }

    // The text joins two pieces with a space. Loc.T supplies the shard amount, 2, 2 or 3, and
    // ColorlessLoc.GetDesc supplies the offering size, 3, 3 or 5, for Deck.shard. Both values must
    // match the AStatus and ACardOffering amounts in GetActions.
    public override CardData GetData(State state)
    {
        return new CardData
        {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 1,
                _ => throw new ArgumentOutOfRangeException()
            },
            exhaust = true, 
            art = Spr.cards_shard,
            artTint = "fff3c5",
            description = Loc.T("card.ColorlessBooksSummon.desc", "Get {0} <c=status>shard</c>.", 
                upgrade switch
                {
                    Upgrade.None => 2,
                    Upgrade.A => 2,
                    Upgrade.B => 3,
                    _ => throw new ArgumentOutOfRangeException()
                }) 
                   + " " + ColorlessLoc.GetDesc(state, upgrade switch
            {
                Upgrade.None => 3,
                Upgrade.A => 3,
                Upgrade.B => 5,
                _ => throw new ArgumentOutOfRangeException()
            }, Deck.shard)
        };
    }

    // The shard status comes first in each list, so it is applied before the offering is
    // presented.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AStatus
                {
                    // None and A produce the same actions. A differs from None only in the cost
                    // set in GetData.
                    targetPlayer = true,
                    status = Status.shard,
                    statusAmount = 2
                },
                new ACardOffering
                {
                    amount = 3,
                    limitDeck = Deck.shard, 
                    makeAllCardsTemporary = true,
                    overrideUpgradeChances = false,
                    canSkip = false,
                    inCombat = true,
                    discount = -1,
                    dialogueSelector = ".summonBooks",
                },
            },
            Upgrade.A => new List<CardAction>
            {
                new AStatus
                {
                    targetPlayer = true,
                    status = Status.shard,
                    statusAmount = 2
                },
                new ACardOffering
                {
                    amount = 3,
                    limitDeck = Deck.shard, 
                    makeAllCardsTemporary = true,
                    overrideUpgradeChances = false,
                    canSkip = false,
                    inCombat = true,
                    discount = -1,
                    dialogueSelector = ".summonBooks",
                },
            },
            Upgrade.B => new List<CardAction>
            {
                new AStatus
                {
                    // B raises the shard status to 3 and the offering to 5, matching the 3 and 5
                    // that GetData shows for B.
                    targetPlayer = true,
                    status = Status.shard,
                    statusAmount = 3
                },
                new ACardOffering
                {
                    amount = 5,
                    limitDeck = Deck.shard, 
                    makeAllCardsTemporary = true,
                    overrideUpgradeChances = false,
                    canSkip = false,
                    inCombat = true,
                    discount = -1,
                    dialogueSelector = ".summonBooks",
                },
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}

/// <summary>
/// Colorless-deck summon. It has the same cost and offering sizes as the books card but grants no
/// status, and it uses its own dialogue selector.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class ColorlessCATSummon : Card
{
    public override string Name()
    {
        return "CAT.EXE";
    }

    // The description comes entirely from ColorlessLoc.GetDesc, fed the offering size of 3, 3 or 5
    // and Deck.colorless. It has no separate status text.
    public override CardData GetData(State state)
    {
        return new CardData
        {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 1,
                _ => throw new ArgumentOutOfRangeException()
            }, 
            exhaust = true, 
            art = Spr.cards_colorless,
            artTint = "ffffff",
            description = ColorlessLoc.GetDesc(state, upgrade switch
            {
                Upgrade.None => 3,
                Upgrade.A => 3,
                Upgrade.B => 5,
                _ => throw new ArgumentOutOfRangeException()
            }, Deck.colorless)
        };
    }

    // Each branch holds a single ACardOffering. Only amount changes between upgrades, and all
    // other fields are fixed.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new ACardOffering
                {
                    amount = 3,
                    limitDeck = Deck.colorless, 
                    makeAllCardsTemporary = true,
                    overrideUpgradeChances = false,
                    canSkip = false,
                    inCombat = true,
                    discount = -1,
                    dialogueSelector = ".summonCAT",
                },
            },
            Upgrade.A => new List<CardAction>
            {
                new ACardOffering
                {
                    amount = 3,
                    limitDeck = Deck.colorless, 
                    makeAllCardsTemporary = true,
                    overrideUpgradeChances = false,
                    canSkip = false,
                    inCombat = true,
                    discount = -1,
                    dialogueSelector = ".summonCAT",
                },
            },
            Upgrade.B => new List<CardAction>
            {
                new ACardOffering
                {
                    // B's offering of 5 must stay equal to the 5 passed to GetDesc for B in
                    // GetData.
                    amount = 5,
                    limitDeck = Deck.colorless, 
                    makeAllCardsTemporary = true,
                    overrideUpgradeChances = false,
                    canSkip = false,
                    inCombat = true,
                    discount = -1,
                    dialogueSelector = ".summonCAT",
                },
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
