using System.Collections.Generic;

/// <summary>
/// Goat's starter card: drone shifts, which let the player move the midrow objects. A makes it
/// free, B gives one more shift.
/// </summary>
[CardMeta(deck = Deck.goat, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class DroneShiftCard : Card
{
	public override string Name() => "Drone Shift";

	public override CardData GetData(State state) => new() { cost = upgrade == Upgrade.A ? 0 : 1 };

	public override List<CardAction> GetActions(State s, Combat c)
		=> [new AStatus { status = Status.droneShift, statusAmount = upgrade == Upgrade.B ? 3 : 2, targetPlayer = true }];
}
