/*
 * Defines a common one-cost card that attacks and then grants the player evade. Upgrades raise the
 * numbers without changing the pattern: A raises damage, and B raises both damage and evade but
 * exhausts after use.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.riggs, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class EvasiveShot : Card
{
    public override string Name() { return "Evasive Shot"; }
    // Cost stays 1 for every variant, and only B exhausts.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 1,
        art = Spr.cards_Cannon,
        exhaust = upgrade switch
        {
            Upgrade.None => false,
            Upgrade.A => false,
            Upgrade.B => true,
        }
    };
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AAttack()
                {
                    // The base damage values (1, 2 and 2) go through GetDmg. The attack sets no
                    // targetPlayer, so that field keeps whatever AAttack starts with.
                    damage = GetDmg(s, 1),
                },
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 1,
                    targetPlayer = true
                }
            },
            Upgrade.A => new List<CardAction>
            {
                new AAttack()
                {
                    damage = GetDmg(s, 2),
                },
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 1,
                    targetPlayer = true
                }
            },
            Upgrade.B => new List<CardAction>
            {
                new AAttack()
                {
                    // B matches A's damage of 2 but doubles the evade to 2.
                    damage = GetDmg(s, 2),
                },
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 2,
                    targetPlayer = true
                }
            }
        };
    }
}
