/*
 * Defines a pair of cards. Playing Save State records the ship's current x in a new Load State
 * card added to the hand, and playing that Load State moves the ship back to the recorded x. Only
 * Save State's cost and exhaust vary by upgrade: A costs 0, and B does not exhaust, so B can
 * create more than one Load State.
 */
using System.Collections.Generic;
using System;

[CardMeta(rarity = Rarity.rare, upgradesTo = [Upgrade.A, Upgrade.B], deck = Deck.hacker)]
public class SaveStateCard : Card
{
	public override string Name()
		=> "Save State";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
				_ => throw new ArgumentOutOfRangeException()
			},
			description = Loc.T("card.SaveState.desc", "Save your current position to a <c=card>Load State</c>."),
			exhaust = upgrade switch
			{
				Upgrade.None => true,
				Upgrade.A => true,
				Upgrade.B => false,
				_ => throw new ArgumentOutOfRangeException()
			},
			art = Spr.cards_Save
		};

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// A fresh card is built on every call, so each play carries its own saved position.
		var savedState = new LoadStateCard
		{
			worldPos = s.ship.x
		};

		return upgrade switch
		{
			Upgrade.None => [new AAddCard { card = savedState, destination = CardDestination.Hand, amount = 1 }],
			Upgrade.A => [new AAddCard { card = savedState, destination = CardDestination.Hand, amount = 1 }],
			Upgrade.B => [new AAddCard { card = savedState, destination = CardDestination.Hand, amount = 1 }],
			_ => throw new ArgumentOutOfRangeException()
		};
	}
}

[CardMeta(rarity = Rarity.common, dontOffer = true, deck = Deck.hacker)]
public class LoadStateCard : Card
{
	/// <summary>
	/// Holds 7 until Save State overwrites it with the ship's x.
	/// </summary>
	public int worldPos = 7;

	public bool hasEverBeenDrawn;

	public override string Name()
		=> "Load State";

	/// <summary>
	/// The distance is worldPos minus the ship's x. A card saved at 3 with the ship now at 7 reads
	/// "left 4", and a difference of zero also reads left.
	/// </summary>
	public override CardData GetData(State state)
		=> new CardData
		{
			cost = 1,
			temporary = true,
			exhaust = true,
			retain = true,
			description = state.route is Combat
				? Loc.T("card.LoadState.desc.combat", "Move {0} {1} to where you used <c=card>Save\nState</c>.", (worldPos - state.ship.x > 0 ? Loc.T("card.LoadState.desc.combat.right", "right") : Loc.T("card.LoadState.desc.combat.left", "left")), Math.Abs(worldPos - state.ship.x))
				: Loc.T("card.LoadState.desc.noncombat", "Move to where you used <c=card>Save\nState</c>."),
			art = Spr.cards_Save
		};

	public override void OnDraw(State s, Combat c)
	{
		hasEverBeenDrawn = true;
	}

	/// <summary>
	/// The move's tooltip stays hidden until OnDraw has set hasEverBeenDrawn.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c) =>
	[
		new AMove { dir = worldPos - s.ship.x, targetPlayer = true, isTeleport = true, ignoreFlipped = true, ignoreHermes = true, omitFromTooltips = !hasEverBeenDrawn }
	];
}
