/*
 * Savegame migration helpers. MigrateSavegame returns its input unchanged. The private card
 * helpers walk a parsed save's deck and, when the route is a Combat, its hand, discard and
 * exhausted piles. MigrateSavegameLocation moves numbered save files from the save root into
 * per-slot folders.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text.Json;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Sentry;

public class Migrate
{
	public static string MigrateSavegame(string str)
	{
		return str;
	}

	private static void ForAllCards(JObject o, Action<JObject> cb)
	{
		// ToList snapshots each pile, so callbacks such as RemoveCard can delete tokens while the
		// loop runs.
		foreach (JToken item in o["deck"].ToList())
		{
			cb(item as JObject);
		}
		// Only a Combat route carries the hand, discard and exhausted piles, so for other routes
		// the walk stops after the deck.
		if (!((string)o["route"]["$type"] == "Combat, CobaltCore"))
		{
			return;
		}
		foreach (JToken item2 in o["route"]["hand"].ToList())
		{
			cb(item2 as JObject);
		}
		foreach (JToken item3 in o["route"]["discard"].ToList())
		{
			cb(item3 as JObject);
		}
		foreach (JToken item4 in o["route"]["exhausted"].ToList())
		{
			cb(item4 as JObject);
		}
	}

	private static void RemoveCard(JObject o, string name)
	{
		ForAllCards(o, delegate (JObject card)
		{
			if ((string)card["$type"] == name + ", CobaltCore")
			{
				card.Remove();
			}
		});
	}

	private static void RenameCard(JObject o, string from, string to)
	{
		ForAllCards(o, delegate (JObject card)
		{
			if ((string)card["$type"] == from + ", CobaltCore")
			{
				card["$type"] = (JToken)(to + ", CobaltCore");
			}
		});
	}

	public static void MigrateSavegameLocation()
	{
		// Any exception, such as a target file that already exists, stops the remaining moves and
		// is swallowed; files moved earlier stay moved.
		try
		{
			foreach (string file in Directory.GetFiles(Storage.SavePath()))
			{
				// For example, "save3.json" gives "save" and "3", so the file moves to "save.json"
				// inside the folder for slot 3.
				Match match = Regex.Match(Path.GetFileName(file), "^(\\w+)(\\d+)\\.json$");
				if (match.Success)
				{
					string value = match.Groups[1].Value;
					string value2 = match.Groups[2].Value;
					string path = value + ".json";
					string text = Path.Combine(Storage.SavePath(), State.GetSlotPath(int.Parse(value2)), path);
					Directory.CreateDirectory(Path.GetDirectoryName(text));
					File.Move(file, text);
				}
			}
		}
		catch (Exception)
		{
		}
	}
}
