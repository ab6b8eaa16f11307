using System.Collections.Generic;

/// <summary>
/// Goat's starter card: launches an attack drone from the missile bay. A launches the upgraded
/// drone, B adds one drone shift.
/// </summary>
[CardMeta(deck = Deck.goat, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class AttackDroneCard : Card
{
	public override string Name() => "Attack Drone";

	public override CardData GetData(State state) => new() { cost = 1 };

	public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
	{
		Upgrade.A => [new ASpawn { thing = new AttackDrone { upgraded = true } }],
		Upgrade.B => [new ASpawn { thing = new AttackDrone() }, new AStatus { status = Status.droneShift, statusAmount = 1, targetPlayer = true }],
		_ => [new ASpawn { thing = new AttackDrone() }]
	};
}
