/*
 * Holds static status lookups: the status that marks each deck's character as missing, the
 * tooltips for a status and amount, and the sound for a status change.
 */
using System.Collections.Generic;
using FSPRO;

public static class StatusMeta
{
	public static Dictionary<Deck, Status> deckToMissingStatus = new Dictionary<Deck, Status>()
	{
		{ Deck.dizzy, Status.missingDizzy},
		{ Deck.riggs, Status.missingRiggs},
		{ Deck.peri, Status.missingPeri},
		{ Deck.goat, Status.missingIsaac},
		{ Deck.eunice, Status.missingDrake},
		{ Deck.hacker, Status.missingMax},
		{ Deck.shard, Status.missingBooks},
		{ Deck.colorless, Status.missingCat},
	};

	public static List<Tooltip> GetTooltips(Status status, int amt)
	{
		// The first tooltip is always the status glossary entry with the amount wrapped in a
		// boldPink color tag. Three statuses then append a related card or glossary tooltip.
		List<Tooltip> tooltips = new()
		{
			new TTGlossary($"status.{status.Key()}", $"<c=boldPink>{amt}</c>")
		};
		switch (status)
		{
			case Status.endlessMagazine:
				tooltips.Add(new TTCard { card = new ChipShot() });
				break;
			case Status.stunCharge:
				tooltips.Add(new TTGlossary("action.stun"));
				break;
			case Status.bubbleJuice:
				tooltips.Add(new TTGlossary("midrow.bubbleShield"));
				break;
		}
		return tooltips;
	}

	public static FMOD.GUID GetSound(Status status, bool isIncrease)
	{
		// Shield, evade and tempShield have their own up and down sounds, and corrode has one
		// sound either way. For every other status, the XOR picks the power-up sound when a good
		// status rises or a bad one falls. For example, an increase to a good status gives true ^
		// false = true, and a decrease to a bad status gives false ^ true = true. Statuses in this
		// branch must have an entry in DB.statuses.
		return status switch
		{
			Status.shield => (isIncrease ? Event.Status_ShieldUp : Event.Status_ShieldDown),
			Status.evade => (isIncrease ? Event.Status_EvadeUp : Event.Status_EvadeDown),
			Status.tempShield => (isIncrease ? Event.Status_TempshieldUp : Event.Status_TempshieldDown),
			Status.corrode => Event.Status_CorrodeApply,
			_ => ((isIncrease ^ !DB.statuses[status].isGood) ? Event.Status_PowerUp : Event.Status_PowerDown),
		};
	}
}
