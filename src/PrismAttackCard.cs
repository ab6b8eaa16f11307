/*
 * Defines a one-cost colorless attack whose damage scales with how many distinct decks are
 * represented in hand. GetPrismTotal counts those decks and always includes colorless. GetData
 * uses that count only for a damage preview shown during combat. The real hit comes from
 * APrismAttack, which receives this card and, on B, a multiplier of 2. A draws one card before
 * attacking, and B discards one first. Because of that, their preview ends with a question mark.
 */
using System;
using System.Collections.Generic;

[CardMeta(deck = Deck.colorless, rarity = Rarity.rare, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class PrismAttackCard : Card
{
    public override string Name()
    {
        return "Prism";
    }

    public override CardData GetData(State state)
    {
        return new CardData {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 1,
                Upgrade.B => 1,
                _ => throw new ArgumentOutOfRangeException()
            },
            art = Spr.cards_Prism,
            description = upgrade switch
            {
                Upgrade.None => Loc.T("card.PrismAttackCard.desc", "Attack for {0} dmg per card color in hand", 1),
                Upgrade.A => Loc.T("card.PrismAttackCard.desc.A", "Draw {0}, then attack for {1} dmg per card color in hand", 1, 1),
                Upgrade.B => Loc.T("card.PrismAttackCard.desc.B", "Discard {0}, then attack for {1} dmg per card color in hand", 1, 2),
                _ => throw new ArgumentOutOfRangeException()
            }
                           + (state.route is Combat ? $": <c=hurt>{GetDmg(state, GetPrismTotal(state) * (upgrade == Upgrade.B ? 2 : 1))}{(upgrade switch
                           {
                               Upgrade.None => "",
                               _ => "?"
                           })}</c>." : ".")
        };
    }

    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new()
            {
                new APrismAttack { card = this },
            },
            Upgrade.A => new()
            {
                new ADrawCard { count = 1 },
                new APrismAttack { card = this },
            },
            Upgrade.B => new()
            {
                new ADiscard() { count = 1 },
                new APrismAttack { multiplier = 2, card = this },
            },
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    private int GetPrismTotal(State s)
    {
        // Colorless is seeded into the list, so the total is at least 1 even with an empty hand,
        // and colorless cards in hand never add to it.
        List<Deck> decks = new() { Deck.colorless };
        if (s.route is Combat combat)
        {
            // Duplicates are skipped. For example, a hand with two dizzy cards and one shard card
            // gives colorless, dizzy and shard, a total of 3.
            foreach (Card i in combat.hand)
                if (!decks.Contains(i.GetMeta().deck))
                    decks.Add(i.GetMeta().deck);
        }

        return decks.Count;
    }
}
