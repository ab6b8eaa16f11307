/*
 * Builds localization keys for status names, caches them per status, and translates them with T().
 */
using System.Collections.Generic;

public static class StatusExtensions
{
	private static Dictionary<Status, string> statusLocKeys = new Dictionary<Status, string>();

	public static string GetLocNameKey(this Status status)
	{
		if (!statusLocKeys.TryGetValue(status, out string? key))
		{
			// Builds the key as "status." + Key() + ".name" on first use for a status and stores
			// it, so later calls skip the string concatenation.
			key = statusLocKeys[status] = "status." + status.Key() + ".name";
		}

		return key;
	}

	public static string GetLocName(this Status status)
	{
		return status.GetLocNameKey().T();
	}
}
