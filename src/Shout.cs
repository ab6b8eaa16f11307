/*
 * Holds one spoken dialogue line and reveals it letter by letter. Update counts down any start
 * delay, then advances progress by elapsed time and plays a speaker-specific babble sound every
 * few letters. The print and animation checks measure progress against the localized text with its
 * color tags removed. The text and the choice list are cached and rebuilt whenever the current
 * locale changes.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using FSPRO;

public class Shout
{
	/// <summary>
	/// Matches opening tags such as &lt;c=boldPink&gt; and closing &lt;/c&gt;, so the length checks
	/// count only the visible letters.
	/// </summary>
	private static readonly Regex simpleStripTags = new Regex(@"(<c=[a-z0-9]+>)|(<\/c>)", RegexOptions.IgnoreCase);
	
	public const double LETTERS_PER_SECOND = 50.0;
	public const double TIMEOUT_AFTER_DONE_PRINTING = 4;

	public bool flipped;

	public string who = "";
	public string loopTag = "neutral";
	public string key = "";
	public double progress = 0;
	/// <summary>
	/// Starts one interval below zero, so the first babble fires as soon as progress rises above 0
	/// (-4 + 4 = 0).
	/// </summary>
	public double lastBabble = -BABBLE_INTERVAL_LETTERS;
	public const double BABBLE_INTERVAL_LETTERS = 4;
	public double delay = 0;

	public string? choiceFunc;
	private List<Choice>? _choicesCache;
	private string? _lastLocaleChoices;

	public List<Choice>? GetChoices(G g)
	{
		if (choiceFunc == null)
			return null;

		if (_lastLocaleChoices != DB.currentLocale.locale)
		{
			_choicesCache = null;
			_lastLocaleChoices = DB.currentLocale.locale;
		}
		
		// The list is built once per locale. If BuildChoices yields null, the next call tries to
		// build it again.
		return _choicesCache ??= Choice.BuildChoices(g.state, choiceFunc);
	}

	private string? _textCache;
	private string? _lastLocaleText;

	public string GetText()
	{
		if (_lastLocaleText != DB.currentLocale.locale)
		{
			_textCache = null;
			_lastLocaleText = DB.currentLocale.locale;
		}

		if (_textCache == null)
		{
			_textCache = Loc.GetLocString(key);
			// The placeholder is replaced with a fixed value after the lookup, and the replaced
			// text is what gets cached.
			_textCache = _textCache.Replace("%lore_loopcount%", "517");
		}

		return _textCache;
	}

	public double AnimationFrame()
	{
		if (IsSilentLine()) return 0;
		// Animation continues for at least 12 letters even on shorter lines. For example, progress
		// 25 gives 25 * 12 / 50 = 6.
		if (progress > Math.Max(GetTextWithoutTags().Length, 12)) return 0;
		return progress * 12 / LETTERS_PER_SECOND;
	}

	public bool IsSilentLine()
	{
		string text = GetTextWithoutTags();
		return text == "..." || text == "...!" || text == "...?" || text == "???";
	}

	public bool IsDonePrinting()
	{
		// The comparison is strict, so right after SkipToEnd sets progress equal to the length
		// this still returns false until the next Update adds time.
		return progress > GetTextWithoutTags().Length;
	}

	public void SkipToEnd()
	{
		progress = GetTextWithoutTags().Length;
	}

	private string GetTextWithoutTags()
	{
		return simpleStripTags.Replace(GetText(), "");
	}

	public void Update(G g)
	{
		delay -= g.dt;
		if (delay <= 0)
		{
			delay = 0;
		}

		if (delay == 0)
		{
			progress += g.dt * LETTERS_PER_SECOND;
			// Babbles happen only while letters are still appearing, and at most once every 4
			// letters of progress.
			if (progress <= GetTextWithoutTags().Length && progress > lastBabble + BABBLE_INTERVAL_LETTERS)
			{
				lastBabble = progress;

				string babbleName = who;
				if (who == "peri" && loopTag.Contains("baby"))
				{
					babbleName = "periBaby";
				}
				if (!IsSilentLine())
				{
					Audio.Play(GetCharBabble(babbleName));
				}
			}
		}
	}

	public static FMOD.GUID GetCharBabble(string name)
	{
		// Names not listed fall back to the default babble, and several names share another
		// speaker's sound.
		return name switch
		{
			"dizzy" => Event.Babble_dizzy,
			"goat" => Event.Babble_riggs,
			"peri" => Event.Babble_peri,
			"periBaby" => Event.Babble_periBaby,
			"riggs" => Event.Babble_riggs,
			"nerd" => Event.Babble_nerd,
			"chunk" => Event.Babble_chunk,
			"scrap" => Event.Babble_scrap,
			"void" => Event.Babble_chunk,
			"tentacle" => Event.Babble_chunk,
			"sensorError" => Event.Babble_chunk,
			"chunkFriendly" => Event.Babble_chunk,
			"crystalBeing" => Event.Babble_chunk,
			"goose" => Event.Babble_chunk,
			_ => Event.Babble_default,
		};
	}
}
