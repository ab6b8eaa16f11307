/*
 * Defines two unreleased riggs cards whose cost, traits, text and actions switch on the card's
 * upgrade. Any upgrade value outside None, A and B throws ArgumentOutOfRangeException. HandOffCard
 * sizes its temp shield from the live hand through a private helper called while GetActions builds
 * the list, while Jumble uses fixed discard and evade amounts.
 */
using System;
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(deck = Deck.riggs, rarity = Rarity.rare, unreleased = true, dontLoc = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class HandOffCard : Card
{
    public override string Name() => "Hand Off";

    /// <summary>
    /// Each upgrade gets its own Loc.T key and fallback text, and these must match the amounts
    /// GetTempShieldAmt produces.
    /// </summary>
    public override CardData GetData(State state) => new CardData
    {
        cost = 2,
        description = upgrade switch
        {
            Upgrade.None => Loc.T("card.HandOffCard.desc", "Discard 1, then gain 1 <c=status>temp shield</c> per other card in hand."),
            Upgrade.A => Loc.T("card.HandOffCard.desc.a", "Gain 1 <c=status>temp shield</c> per other card in hand."),
            Upgrade.B => Loc.T("card.HandOffCard.desc.b", "Discard 2, then gain 2 <c=status>temp shield</c> per other card in hand."),
            _ => throw new ArgumentOutOfRangeException()
        }
    };

    /// <summary>
    /// The shield amount is fixed when the list is built, before the queued discard runs, so
    /// GetTempShieldAmt subtracts the cards that discard will remove.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => [new ADiscard() { count = 1 }, new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = GetTempShieldAmt(s) }],
        Upgrade.A => [new AStatus() { targetPlayer = true, status = Status.tempShield, statusAmount = GetTempShieldAmt(s) }],
        Upgrade.B => [new ADiscard() { count = 2 }, new AStatus { targetPlayer = true, status = Status.tempShield, statusAmount = GetTempShieldAmt(s) }],
        _
            => throw new ArgumentOutOfRangeException()
    };

    /// <summary>
    /// Starts from hand size minus one and takes off the pending discard, and B also doubles the
    /// result. With 5 cards in hand, None gives 5-1-1=3, A gives 4 and B gives (5-1-2)*2=4. Outside
    /// combat it returns 0. A small hand can go below zero: B with 2 cards gives (1-2)*2=-2.
    /// </summary>
    private int GetTempShieldAmt(State s)
    {
        int amt = 0;
        if (s.route is Combat cbt)
        {
            amt = cbt.hand.Count - 1;
            if (upgrade == Upgrade.None) amt -= 1;
            if (upgrade == Upgrade.B)
            {
                amt -= 2;
                amt *= 2;
            }
        }
        return amt;
    }
}

[CardMeta(deck = Deck.riggs, rarity = Rarity.uncommon, unreleased = true, dontLoc = true, upgradesTo = [Upgrade.A, Upgrade.B])]
public class Jumble : Card
{
    public override string Name() => "Jumble";

    public override CardData GetData(State state) => new CardData
    {
        cost = 0,
        exhaust = upgrade switch
        {
            Upgrade.None => false,
            Upgrade.A => false,
            Upgrade.B => true,
            _ => throw new ArgumentOutOfRangeException()
        }
    };


    /// <summary>
    /// A discards one card fewer than base for the same 1 evade. B keeps the two-card discard but
    /// grants 2 evade and exhausts, per GetData.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => [new ADiscard() { count = 2 }, new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1 }],
        Upgrade.A => [new ADiscard() { count = 1 }, new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 1 }],
        Upgrade.B => [new ADiscard() { count = 2 }, new AStatus { targetPlayer = true, status = Status.evade, statusAmount = 2 }],
        _ => throw new ArgumentOutOfRangeException()
    };
}
