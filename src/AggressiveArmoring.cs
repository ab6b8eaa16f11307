/*
 * Defines a zero-cost card whose every upgrade level produces attacks flagged armorize, with
 * upgrade A raising base damage from 3 to 4 and upgrade B adding a second attack after a move.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective
// ReSharper disable EmptyConstructor

[CardMeta(deck = Deck.eunice, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B }, rarity = Rarity.uncommon)]
public class AggressiveArmoring: Card
{
    public override string Name() => "Aggressive Armoring";

    public override CardData GetData(State state)
        => new()
        {
            cost = 0,
            art = Spr.cards_AggressiveArmoring,
        };

    // Upgrade B orders attack, a one-step move of the player's own ship, then attack, so the
    // second shot is fired from the shifted position; base damage 3 goes through GetDmg for both
    // shots.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new List<CardAction> { new AAttack { armorize = true, damage=GetDmg(s, 3) } },
            Upgrade.A => new List<CardAction> { new AAttack { armorize = true, damage = GetDmg(s, 4) } },
            Upgrade.B => new List<CardAction> { new AAttack { armorize = true, damage=GetDmg(s, 3) }, new AMove { dir = 1, targetPlayer = true }, new AAttack { armorize = true, damage = GetDmg(s, 3) } }
        };
}
