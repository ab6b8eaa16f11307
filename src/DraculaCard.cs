using System.Collections.Generic;

/// <summary>
/// Dracula's "Leech": a shot that heals the player's own hull, exhausted on use so the healing
/// comes once per combat. A hits harder, B heals more.
/// </summary>
[CardMeta(deck = Deck.dracula, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class DraculaCard : Card
{
	public override string Name() => "Leech";

	public override CardData GetData(State state) => new() { cost = 1, exhaust = true };

	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AAttack { damage = GetDmg(s, upgrade == Upgrade.A ? 2 : 1) },
		new AHeal { healAmount = upgrade == Upgrade.B ? 2 : 1, targetPlayer = true }
	];
}
