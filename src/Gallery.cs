/*
 * Produces a screenshot of every released card and each of its upgrades, for each locale, under
 * ../epoch-tools/public/cards. Make clears that directory and queues every (locale, card) pair.
 * Each AfterRender screenshots the current card, then NextCard switches locale if needed and
 * routes to a CardScreenshotter that draws the next card. Rectangles passed to ReportFromCard are
 * gathered per locale and written as JSON once the queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using FSPRO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;


public class CardGallery: IScreenshotTask
{
	public Queue<(string, Card)> queue;
	public (string, Card)? current;
	public double timer;


	public static Dictionary<string, Dictionary<string, RectReport>> reports = new();
	public class RectReport
	{
		public Rect nameRect;
		public Rect descRect;
	}

	public static CardGallery Make(List<string>? locales = null)
	{
		string p = Path.Combine("..", "epoch-tools", "public", "cards");
		if (Directory.Exists(p))
			Directory.Delete(p, true);
		Directory.CreateDirectory(p);
		Queue<(string, Card)> q = new();
		List<Card> cardQueue = GetCardQueue();
		IEnumerable<string> localeCodes = locales ?? LocaleDetect.GetAvailableLocales().Select(l => l.code);
		foreach (string locale in localeCodes)
		{
			foreach (Card card in cardQueue)
				q.Enqueue((locale, card));
		}
		return new CardGallery()
		{
			queue = q,
		};
	}

	public static void ReportFromCard(Card card, string locale, Rect nameRect, Rect descRect)
	{
		if (!reports.ContainsKey(locale))
			reports[locale] = new();
		var localeReport = reports[locale];

		// Keys match the screenshot file names: the card key alone, or with "_A" or "_B" for
		// upgrades.
		localeReport[card.Key() + (card.upgrade switch
		{
			Upgrade.None => "",
			Upgrade.A => "_A",
			Upgrade.B => "_B",
		})] = new()
		{
			nameRect = nameRect,
			descRect = descRect,
		};
	}

	/// <summary>
	/// Each card type gives its prototype plus one deep copy per entry in upgradesTo, so a card
	/// with upgrades A and B adds three entries; unreleased cards are then dropped.
	/// </summary>
	public static List<Card> GetCardQueue() => new(DB.cards.Keys.SelectMany(k =>
	{
		Card cardPrototype = (Card)Activator.CreateInstance(DB.cards[k]);
		var cards = new List<Card>
		{
			cardPrototype
		};
		foreach (var upgrade in cardPrototype.GetMeta().upgradesTo)
		{
			Card cardToUpgrade = Mutil.DeepCopy(cardPrototype);
			cardToUpgrade.upgrade = upgrade;
			cards.Add(cardToUpgrade);
		}
		return cards;
	}).Where(c => !c.GetMeta().unreleased));

	public void Update(G g)
	{
		// Scales frame time by 20 while the gallery runs.
		g.dt *= 20;
	}

	public void AfterRender(G g)
	{
		// On the first call current is still null, so only NextCard runs and the first card is
		// routed without a screenshot.
		if (current is {Item1: not null, Item2: not null} cur)
		{
			Card card = cur.Item2;
			string key = card.Key();
			if (card.upgrade!=Upgrade.None)
				key += $"_{card.upgrade}";
			// The capture starts one pixel above and left of the card position (100, 100) used in
			// CardScreenshotter.
			g.mg.TakeScreenshot(Path.Combine("..", "epoch-tools", "public", "cards", cur.Item1, $"{key}.png"), new Rectangle(99, 99, 69, 100));
		}
		NextCard(g);
	}

	public void NextCard(G g)
	{
		if (queue.TryDequeue(out var next))
		{
			current = next;
			done.Enqueue(next);
			if (next.Item1 != DB.currentLocale.locale)
				DB.SetLocale(next.Item1, g.settings.highResFont);
			g.state.ChangeRoute(() =>
			{
				return new CardScreenshotter()
				{
					card = next.Item2,
				};
			});
		}
		else
		{
			File.WriteAllText(Path.Combine("..", "epoch-tools", "public", "cards", "cardRenderReport.json"), JsonConvert.SerializeObject(reports));
			if (g.e != null)
				g.e.screenshotGalleryTask = null;
		}
	}
	public Queue<(string, Card)> done = new Queue<(string, Card)>();
}

public class CardScreenshotter : Route
{
	/// <summary>
	/// Built once on first render and shared by all screenshotter routes, so each card is drawn
	/// against the same fake combat state.
	/// </summary>
	public static State screenshotterState;
	public Card card;

	public override bool GetShowCockpit() => false;

	public override bool CanBeDeadHere() => true;

	public override void Render(G g)
	{
		if (screenshotterState == null)
		{
			screenshotterState = State.FakeState();
			screenshotterState.ChangeRoute(
				() => Combat.Make(screenshotterState, new LightFighter(), doForReal: true)
			);
		}
		Draw.Fill(new Color(0, 0.1, 0, 1));
		card.Render(g, new Vec(100, 100), screenshotterState, true, false, false, false, false, false);
	}
}
