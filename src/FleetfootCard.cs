/*
 * Defines an uncommon card that stacks the hermes status on the player and then adds one evade.
 * Upgrade A makes it free. Upgrade B keeps cost 1 and doubles the hermes stacks to 2. The evade
 * grant is 1 in every variant.
 */
using System.Collections.Generic;

/// <summary>
/// The metadata sets weirdCard to true, which only this card and Panic do among these files.
/// </summary>
[CardMeta(deck = Deck.riggs, rarity = Rarity.uncommon, upgradesTo = new[] { Upgrade.A, Upgrade.B }, weirdCard = true)]
public class FleetfootCard : Card
{
    public override string Name() { return "Fleetfoot"; }

    // Art and tint are fixed, so cost is the only field here that depends on the upgrade.
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 1,
            Upgrade.A => 0,
            Upgrade.B => 1,
        },
        artTint = "7a78ff",
        art = Spr.cards_Fleetfoot
    };
    public override List<CardAction> GetActions(State s, Combat c)
    {
        return upgrade switch
        {
            Upgrade.None => new List<CardAction>
            {
                new AStatus()
                {
                    // In each variant the hermes stack is queued ahead of the evade, and only the
                    // hermes amount varies between variants.
                    status = Status.hermes,
                    statusAmount = 1,
                    targetPlayer = true
                },
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 1,
                    targetPlayer = true
                },
            },
            Upgrade.A => new List<CardAction>
            {
                new AStatus()
                {
                    status = Status.hermes,
                    statusAmount = 1,
                    targetPlayer = true
                },
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 1,
                    targetPlayer = true
                },
            },
            Upgrade.B => new List<CardAction>
            {
                new AStatus()
                {
                    // B applies two hermes stacks instead of one.
                    status = Status.hermes,
                    statusAmount = 2,
                    targetPlayer = true
                },
                new AStatus()
                {
                    status = Status.evade,
                    statusAmount = 1,
                    targetPlayer = true
                },
            }
        };
    }
}
