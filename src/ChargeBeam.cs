/*
 * Builds an attack card whose damage grows each time it is drawn during a fight. OnDraw adds the
 * per-upgrade gain to the charge field. GetActions and the description both pass charge to GetDmg,
 * and OnExitCombat clears it.
 */
using System.Collections.Generic;

[CardMeta(deck = Deck.riggs, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class ChargeBeam : Card
{
    // Lives on the card instance, so it carries over from draw to draw until OnExitCombat resets
    // it. For example, upgrade A drawn twice holds 3 + 3 = 6.
    public int charge = 0;
    public override string Name() { return "Charge Beam"; }
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 1,
            Upgrade.A => 1,
            Upgrade.B => 0,
        },
        exhaust = upgrade switch
        {
            Upgrade.None => true,
            Upgrade.A => true,
            Upgrade.B => false,
        },
        description = Loc.T("card.ChargeBeam.desc", "Attack for {0}. Each time this card is drawn this fight, add <c=keyword>{1}</c>.", new object[] { $" <c=redd>{GetDmg(state, charge)}</c>", GetChargeGainValue() })
    };
    
    public int GetChargeGainValue() {
        return upgrade switch
        {
            Upgrade.None => 2,
            Upgrade.A => 3,
            Upgrade.B => 1,
        };
    }
    
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return new List<CardAction>()
        {
            new AAttack()
            {
                targetPlayer = false,
                damage = GetDmg(s, charge),
            },
        };  
    }
    
    public override void OnDraw(State s, Combat c)
    {
        charge += GetChargeGainValue();
    }

    // Without this reset, the charge built up in one fight would carry into the next.
    public override void OnExitCombat(State s, Combat c)
    {
        charge = 0;
    }
}
