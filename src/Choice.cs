/*
 * An event choice carrying a label, an optional chance, localization keys and action lists.
 * BuildChoices fetches the list from a registered event function, fills in missing labels, then
 * sets cancel permissions on card-selection actions.
 */
using System;
using System.Collections.Generic;

public class Choice
{
	public string label;

	public double? chance;

	public string key;

	public string keyChance;

	public List<CardAction> actions = new List<CardAction>();

	public List<CardAction> actionsChance = new List<CardAction>();

	public static List<Choice> BuildChoices(State s, string choiceFunc)
	{
		// An unknown function name yields a single placeholder choice rather than an empty list.
		List<Choice> choices = GetChoices(s, choiceFunc);
		GetChoiceLabels(choices);
		SanitizeChoices(choices);
		return choices;
	}

	private static void GetChoiceLabels(List<Choice> choices)
	{
		foreach (Choice choice in choices)
		{
			if (choice.label == null)
			{
				// A label already set is kept; with no key the lookup is skipped and the label
				// falls through to the missing-label handling.
				choice.label = choice.key != null ? Loc.GetLocString(choice.key) : null;
				if (choice.label == null)
				{
					if (FeatureFlags.ThrowOnMissingStrings)
					{
						throw new Exception("no choice label for " + choice.key);
					}
					choice.label = "MISSING CHOICE LABEL";
				}
			}
		}
	}

	private static void SanitizeChoices(List<Choice> choices)
	{
		foreach (Choice choice in choices)
		{
			// Only the first action of a choice without a chance may be cancelled; for actions
			// [upgrade select, remove card] the first gets true and the second gets false.
			bool flag = !choice.chance.HasValue;
			for (int i = 0; i < choice.actions.Count; i++)
			{
				CardAction cardAction = choice.actions[i];
				if (cardAction is AUpgradeCardSelect aUpgradeCardSelect)
				{
					aUpgradeCardSelect.allowCancel = flag && i == 0;
				}
				if (cardAction is ARemoveCard aRemoveCard)
				{
					aRemoveCard.allowCancel = flag && i == 0;
				}
			}
		}
	}

	public static List<Choice> GetChoices(State s, string funcName)
	{
		if (DB.eventChoiceFns.TryGetValue(funcName, out var value))
		{
			// Called as a static method with the state as its only argument.
			return value.Invoke(null, new object[1] { s }) as List<Choice>;
		}
		return new List<Choice>
		{
			new Choice
			{
				label = "MISSING FN: " + funcName
			}
		};
	}
}
