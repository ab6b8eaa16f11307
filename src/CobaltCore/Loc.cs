/*
 * Looks up localized strings by key in DB.currentLocale, optionally formats them, and picks a
 * locale code from the system culture, limited to codes listed in locales.json. Every lookup path
 * returns the fixed jibberish text instead when LocWithJibberish is set. A missing key or a broken
 * format template is logged once per key through DB.missingStrings. It is then thrown under
 * ThrowOnMissingStrings, or else returned as readable error text containing the key, so the UI
 * still shows something.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public static class Loc
{
	public const string jibberish = "@#$%";
	
	public static string T(string key)
	{
		if (FeatureFlags.LocWithJibberish)
			return jibberish;
		return GetLocString(key);
	}

	public static string T(string key, string a)
	{
		if (FeatureFlags.LocWithJibberish)
			return jibberish;
		return T(key);
	}

	public static string T(string key, bool a = false, params object[] args)
	{
		if (FeatureFlags.LocWithJibberish)
			return jibberish;
		// The looked-up template is filled with string.Format, e.g. template "Deal {0}" with args
		// 3 gives "Deal 3".
		return FormatSafe(key, T(key), args);
	}

	public static string T(string key, string str, params object[] args)
	{
		if (FeatureFlags.LocWithJibberish)
			return jibberish;
		return FormatSafe(key, T(key, str), args);
	}

	/// <summary>
	/// Catches any exception from string.Format, such as a template that references {1} when only
	/// one argument was given. The log line is written only when DB.missingStrings.Add reports the
	/// key as new, so repeated failures of the same key stay quiet.
	/// </summary>
	static string FormatSafe(string key, string template, params object[] args)
	{
		try
		{
			return string.Format(template, args);
		}
		catch (Exception e)
		{
			var badFormat = "Error formatting string: `" + key + "`";

			if (DB.missingStrings.Add(key))
				Log.Line(badFormat);

			if (FeatureFlags.ThrowOnMissingStrings)
				throw new Exception(badFormat, e);

			return badFormat;
		}
	}

	public static string GetLocString(string key)
	{
		if (FeatureFlags.LocWithJibberish)
			return jibberish;
		// A key absent from the current locale goes through the same log-once, throw-or-return
		// handling as a formatting failure.
		if (DB.currentLocale.strings.TryGetValue(key, out string val))
			return val;

		string missingString = "Missing string: `" + key + "`";
		if (DB.missingStrings.Add(key))
			Log.Line(missingString);

		if (FeatureFlags.ThrowOnMissingStrings)
			throw new Exception(missingString);

		return missingString;
	}
}

public class LocaleDef
{
	public string code;
	public string native;
}

public static class LocaleDetect
{
	/// <summary>
	/// Filled on the first GetAvailableLocales call and reused from then on while it is non-null.
	/// </summary>
	public static List<LocaleDef> _availableLocales;

	public static List<LocaleDef> GetAvailableLocales()
	{
		if (_availableLocales == null)
		{
			Log.Line($"INIT: loading locales");
			_availableLocales = Mutil.LoadJsonFile<List<LocaleDef>>("Data/locales/locales.json");
		}
		return _availableLocales;
	}

	public static string DetectLocale()
	{
		var currentCulture = System.Globalization.CultureInfo.CurrentCulture;
		// A specific culture such as fr-CA is replaced by its neutral parent fr before matching.
		if (!currentCulture.IsNeutralCulture)
			currentCulture = currentCulture.Parent;
		return TryGetTranslationSet(currentCulture.Name);
	}

	public static string TryGetTranslationSet(string localeName)
	{
		// Collapses regional variants: any en*, fr* or es* name becomes the bare code and any pt*
		// name becomes pt-br, e.g. pt-PT becomes pt-br. The code is returned only if locales.json
		// lists it; otherwise the result is en.
		localeName = localeName.ToLowerInvariant();
		if (localeName.StartsWith("en"))
			localeName = "en";
		if (localeName.StartsWith("fr"))
			localeName = "fr";
		if (localeName.StartsWith("es"))
			localeName = "es";
		if (localeName.StartsWith("pt"))
			localeName = "pt-br";
		if (GetAvailableLocales().Any(ld => ld.code == localeName))
			return localeName;
		return "en";
	}
}
