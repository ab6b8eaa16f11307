/*
 * Defines an attack card whose damage equals the player ship's missing hull, computed by
 * GetMissingHealth and reused in both the description and the actions. Upgrade A adds a heal after
 * the attack; B first drops the player to 1 hull and attacks for hullMax - 1.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective
// ReSharper disable SuggestVarOrType_BuiltInTypes

[CardMeta(deck = Deck.eunice, rarity = Rarity.rare, upgradesTo = new []{Upgrade.A, Upgrade.B})]
public class HellsHeartCard : Card
{
    public override string Name() => "From Hell's Heart";

    // The {0} slot is filled only while state.route is a Combat; outside combat it gets an empty
    // string, so no damage number is shown.
    public override CardData GetData(State state)
        => new()
        { 
            cost = 3,
            art = Spr.cards_Heat,
            description = upgrade switch
            {
                Upgrade.None => Loc.T("card.HellsHeartCard.desc",
                    "Attack.\nDmg = your missing hull{0}.",
                    state.route is Combat ? $" (<c=keyword>{GetDmg(state, GetMissingHealth(state))}</c>)" : ""),
                Upgrade.A => Loc.T("card.HellsHeartCard.desc.A",
                    "Attack.\nDmg = your missing hull{0}. <c=healing>Heal 1.</c>",
                    state.route is Combat ? $" (<c=keyword>{GetDmg(state,GetMissingHealth(state))}</c>)" : ""),
                Upgrade.B => Loc.T("card.HellsHeartCard.desc.B",
                    "<c=downside>Lose all but 1 hull.\n</c>Attack.\nDmg = your missing hull{0}.",
                    state.route is Combat ? $" (<c=keyword>{GetDmg(state,GetMissingHealth(state))}</c>)" : "")
            }
        };

    // Under B missing health is taken as hullMax - 1 whatever the current hull, matching the 1
    // hull BActions leaves; e.g. hullMax 10 and hull 7 give 3 normally but 9 under B.
    private int GetMissingHealth(State s)
        => upgrade == Upgrade.B ? (s.ship.hullMax - 1) : (s.ship.hullMax - s.ship.hull);

    // The self-hurt is added only when hull is above 1, and hurtAmount hull - 1 brings hull to
    // exactly 1, e.g. hull 7 hurts 6; at hull 1 or less only the attack is returned.
    private List<CardAction> BActions(State s)
        => s.ship.hull > 1 ? new() { new AHurt() { targetPlayer = true, hurtAmount = s.ship.hull-1 }, new AAttack() { damage = GetDmg(s, GetMissingHealth(s)), dialogueSelector = ".drakesCoolCard" } } : new() { new AAttack() { damage = GetDmg(s, GetMissingHealth(s)), dialogueSelector = ".drakesCoolCard" } };

    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AAttack() { damage = GetDmg(s, GetMissingHealth(s)), dialogueSelector = ".drakesCoolCard" } },
            Upgrade.A => new() { new AAttack() { damage = GetDmg(s, GetMissingHealth(s)), dialogueSelector = ".drakesCoolCard" }, new AHeal() { healAmount = 1, targetPlayer = true, canRunAfterKill = true } },
            Upgrade.B => BActions(s)
        };
}
