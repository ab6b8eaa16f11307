/*
 * Defines an attack card for base damage 3 that lowers the player's maxShield by 1 on each play;
 * upgrade A costs 0 instead of 1, and B also gives 1 shield.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

// ReSharper disable LocalizableElement
// ReSharper disable ReplaceWithSingleAssignment.True
// ReSharper disable RedundantUsingDirective

[CardMeta(deck = Deck.eunice, rarity = Rarity.uncommon, upgradesTo = new[]{Upgrade.A, Upgrade.B})]
public class VolatileVaporCard: Card
{
    public override string Name() => "Volatile Vapor";

    public override CardData GetData(State state)
        => new()
        {
            cost = upgrade switch
            {
                Upgrade.None => 1,
                Upgrade.A => 0,
                Upgrade.B => 1
            },
            art = Spr.cards_DrakeTech
        };

    // Under B the shield is added before maxShield drops. A statusAmount of -1 on maxShield
    // reduces it, so two plays lower it by 2.
    public override List<CardAction> GetActions(State s, Combat c)
        => upgrade switch
        {
            Upgrade.None => new() { new AAttack() { damage = GetDmg(s, 3) }, new AStatus { targetPlayer = true, status = Status.maxShield, statusAmount = -1 } },
            Upgrade.A => new() { new AAttack() { damage = GetDmg(s, 3) }, new AStatus { targetPlayer = true, status = Status.maxShield, statusAmount = -1 } },
            Upgrade.B => new() { new AAttack() { damage = GetDmg(s, 3) }, new AStatus { targetPlayer = true, status = Status.shield, statusAmount = 1 }, new AStatus { targetPlayer = true, status = Status.maxShield, statusAmount = -1 } }
        };
}
