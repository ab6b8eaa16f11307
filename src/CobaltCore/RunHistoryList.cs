/*
 * Shows a paged list of the runs recorded in the current save slot, twenty rows per page, and
 * opens a run's summary screen when its row is clicked. Render drives everything each frame: it
 * clamps the page, lets LoadPagedRuns fetch the run id list and cache the summaries for the
 * visible page, then draws the rows, the page buttons and a back button. Mouse and gamepad
 * handlers change the page, close the route or set subRoute. Once subRoute is set, it takes over
 * Update and Render until TryCloseSubRoute clears it. Row keys carry an index into runs, so click
 * handling relies on runs having been loaded by a render first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using torberel.text;
using FMOD;
using FSPRO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Newtonsoft.Json;

namespace CobaltCore;

public partial class RunHistoryList : Route, OnInputPhase, OnMouseDown
{
	/// <summary>
	/// Rows per page; also the divisor in GetMaxPage and the bound of both page loops.
	/// </summary>
	private const int PER_PAGE = 20;

	/// <summary>
	/// Run ids from the slot, read as DateTime ticks for the row label and used as keys into
	/// loadedSummaries.
	/// </summary>
	[JsonIgnore]
	public List<long> runs;

	public int page = 0;

	/// <summary>
	/// A null value records a failed load, so that run is not retried and its row shows the error
	/// text.
	/// </summary>
	[JsonIgnore]
	public Dictionary<long, RunSummary?> loadedSummaries = [];

	// non-saved values
	private Route? subRoute = null;
	/// <summary>
	/// Key of the row that opened subRoute, handed back as gamepad focus once the list is showing
	/// again.
	/// </summary>
	private UIKey? _lastSelected;

	public override bool GetShowCockpit() => false;

	// Helper method to handle page calculation
	private int GetMaxPage() => ((runs?.Count ?? 0) - 1) / PER_PAGE;

	public override void Update(G g)
	{
		// While a run summary is open, it gets the frame and the list does nothing.
		if (subRoute != null)
		{
			subRoute.Update(g);
			return;
		}
	}

	public override void Render(G g)
	{
		if (subRoute != null)
		{
			subRoute.Render(g);
			return;
		}

		// Focus is only restored when the gamepad is the active input; otherwise the key waits for
		// a later frame.
		if (_lastSelected is { } last)
		{
			if (Input.gamepadIsActiveInput)
			{
				Input.currentGpKey = last;
				_lastSelected = null;
			}
		}

		// A zero step re-clamps page to the current list before loading and drawing use it.
		ChangePageBy(0);
		LoadPagedRuns(g); // load the current page
		
		// num is the current row's y, advancing by the row height num4; num2 is the side margin
		// and num3 the text inset.
		int num = 75;
		int num2 = 80;
		int num3 = 3;
		int num4 = 9;

		SharedArt.DrawEngineering(g);
		Draw.Rect(72.0, 0.0, 336.0, 270.0, Colors.black.fadeAlpha(0.9));

		// Header Title
		Draw.Text(Loc.T("codex.runHistory"), (double)((float)G.screenSize.x / 2), 10.0, DB.stapler, Colors.textMain, align: TAlign.Center);

		// This box routes bumper and back presses to OnInputPhase; it is popped after the rows.
		g.Push(null, new Rect(), onInputPhase: this);

		// Page Indicator (e.g., "Page 1 / 3")
		Draw.Text(
			Loc.T("codex.runHistory.pageOf", "Page {0} of {1}", page + 1, GetMaxPage() + 1),
			240.0, 50.0, DB.pinch, Colors.textMain, align: TAlign.Center
		);

		// Left Page Button
		SharedArt.ButtonResult leftBtn = SharedArt.ButtonSprite(
			g, new Rect(172 + (PlatformIcons.GetPlatform() is Platform.Xbox or Platform.PS ? -4 : 0), 42, 18, 21),
			UK.runHistory_page_left,
			PlatformIcons.GetPlatform() is Platform.Xbox or Platform.PS
				? Spr.buttons_selectShip_big
				: Spr.buttons_selectShip,
			PlatformIcons.GetPlatform() is Platform.Xbox or Platform.PS
				? Spr.buttons_selectShip_big_on
				: Spr.buttons_selectShip_on,
			null,
			Colors.buttonBoxNormal,
			false,
			true,
			false,
			this,
			false,
			false,
			Input.GetGpHeld(Btn.BumperL),
			true
		);
		// The bumper hint moves down one pixel while hovered or held, so it follows the pressed
		// button.
		Draw.Sprite(PlatformIcons.GetPlatformIcon(Btn.BumperL),
			leftBtn.v.x + 19 + (PlatformIcons.GetPlatform() is Platform.NX ? -4 : 0), leftBtn.v.y + 6 + (leftBtn.isHover || Input.GetGpHeld(Btn.BumperL) ? 1 : 0),
			color: Colors.textMain.fadeAlpha(0.5),
			originRel: new(1, 0));

		// Right Page Button
		SharedArt.ButtonResult rightBtn = SharedArt.ButtonSprite(
			g, new Rect(292, 42, 18, 21),
			UK.runHistory_page_right,
			PlatformIcons.GetPlatform() is Platform.Xbox or Platform.PS
				? Spr.buttons_selectShip_big
				: Spr.buttons_selectShip,
			PlatformIcons.GetPlatform() is Platform.Xbox or Platform.PS
				? Spr.buttons_selectShip_big_on
				: Spr.buttons_selectShip_on,
			null,
			Colors.buttonBoxNormal,
			false,
			false,
			false,
			this,
			false,
			false,
			Input.GetGpHeld(Btn.BumperR),
			true
		);
		Draw.Sprite(PlatformIcons.GetPlatformIcon(Btn.BumperR),
			rightBtn.v.x + 3, rightBtn.v.y + 6 + (rightBtn.isHover || Input.GetGpHeld(Btn.BumperR) ? 1 : 0),
			color: Colors.textMain.fadeAlpha(0.5),
			originRel: new(0, 0));

		// Build list of runs
		StringBuilder stringBuilder = new();

		// load runs here
		if (runs is not null)
		{
			var curRuns = runs;
			// Visible slice: page 1 covers indices 20 to 39, or fewer on the last page.
			for (int i = page * PER_PAGE; i < curRuns.Count && i < (page + 1) * PER_PAGE; i++)
			{
				var run = curRuns[i];
				var runDate = "Invalid Date";
				// An id outside the valid tick range throws here, and the row keeps the fallback
				// label.
				try
				{
					DateTime timestamp = new(run);
					runDate = $"{timestamp:yyyy.MM.dd HH:mm}";
				}
				catch { } // just move on
				
				int curX = num2;
				// The key holds the absolute index i, which OnMouseDown uses to look up runs[i];
				// the width is 480 - 2*80 = 320.
				var box = g.Push(new UIKey(UK.runHistory_item, i), new Rect(curX, num, 480 - curX * 2, 10), null, true, onMouseDown: this);

				// A hovered row is brightened; otherwise even rows get a faint stripe.
				Draw.Rect(curX, num, 480 - curX * 2, num4, box.IsHover() ? Colors.textMain.gain(0.15) : Colors.textMain.fadeAlpha(i % 2 == 0 ? 0.08 : 0));

				Draw.Text($"{runDate}", num2 + num3, num + 2, DB.pinch, Colors.textMain.fadeAlpha(0.5), align: TAlign.Left);

				// A missing entry and a null summary both fall through to the error text.
				if (loadedSummaries.TryGetValue(run, out var summary) && summary is not null)
				{
					// Build decks string
					stringBuilder.Clear();
					for (int j = 0; j < summary.decks.Count; j++)
					{
						var deck = summary.decks[j];
						if (j > 0) stringBuilder.Append(", ");
						// Each deck becomes its localized character name wrapped in a colour tag
						// named by the deck key.
						stringBuilder.Append("<c=")
							.Append(deck.Key())
							.Append('>')
							.Append(Loc.T("char.{0}".FF(deck.Key())))
							.Append("</c>");
					}

					// Victory/Defeat Status
					var status = summary.won ? Loc.T("runSummary.victory") : Loc.T("runSummary.defeat");
					Draw.Text(status, 480 - num2 - num3, num + 2, DB.pinch,
						summary.won ? Colors.cheevoGold : Colors.textMain.fadeAlpha(0.5),
						align: TAlign.Right);

					Draw.Text(Loc.T("ship.{0}.name".FF(summary.ship)), 175, num + 2, DB.pinch, Colors.textMain, align: TAlign.Left);

					Draw.Text(stringBuilder.ToString(), 240, num + 2, DB.pinch, Colors.textMain, align: TAlign.Left);
				}
				else
				{
					Draw.Text(Loc.T("codex.runHistory.error", "Error loading run"), 480 - num2 - num3, num + 2, DB.pinch,
						Colors.redd,
						align: TAlign.Right);
				}
				g.Pop();

				num += num4;
			}
		}

		// With no rows drawn, num is still 75, so the message takes the first row's place.
		if (runs == null || runs.Count == 0)
		{
			Draw.Text(Loc.T("codex.runHistory.noRuns", "No runs recorded yet!"), 240.0, num + 2, DB.pinch, Colors.textMain.fadeAlpha(0.5), align: TAlign.Center);
		}

		g.Pop();

		SharedArt.ButtonText(
			g,
			new Vec(413.0, 228.0),
			UK.codex_progress_back,
			Loc.T("uiShared.btnBack"),
			onMouseDown: this,
			platformButtonHint: Btn.B
		);
	}

	/// <summary>
	/// The id list is fetched only while runs is null; with no slot it becomes empty and is never
	/// refetched, and only uncached summaries for the current page are loaded.
	/// </summary>
	public void LoadPagedRuns(G g)
	{
		if (g.state.slot is { } slot)
			runs ??= [.. RunSummary.GetListOfRuns(slot)];
		runs ??= [];

		for (int i = page * PER_PAGE; i < runs.Count && i < (page + 1) * PER_PAGE; i++)
		{
			var run = runs[i];
			if (g.state.slot is { } slot2)
			{
				if (!loadedSummaries.ContainsKey(run))
				{
					loadedSummaries.Add(run, RunSummary.LoadOrNull(slot2, run));
				}
			}
		}
	}

	public void OnInputPhase(G g, Box b)
	{
		// Back via gamepad B or Escape closes the whole list.
		if (Input.GetGpDown(Btn.B, true) || Input.GetKeyDown(Keys.Escape, true))
		{
			g.CloseRoute(this);
			return;
		}

		if (Input.GetGpDown(Btn.BumperL, true))
		{
			Audio.Play(Event.Click, true);
			ChangePageBy(-1);
		}

		if (Input.GetGpDown(Btn.BumperR, true))
		{
			Audio.Play(Event.Click, true);
			ChangePageBy(1);
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		// Rows are keyed by their index in runs; a run whose summary failed to load opens nothing.
		if (b.key?.ValueFor(UK.runHistory_item) is int i && i < runs?.Count && loadedSummaries.GetValueOrDefault(runs[i]) is RunSummary summary)
		{
			Audio.Play(Event.Click);
			// Kept so that focus returns to this row after the summary closes.
			_lastSelected = b.key;
			subRoute = new RunSummaryRoute { runSummary = summary };
		}
		if (b.key == UK.runHistory_page_left)
		{
			Audio.Play(Event.Click);
			ChangePageBy(-1);
		}
		if (b.key == UK.runHistory_page_right)
		{
			Audio.Play(Event.Click);
			ChangePageBy(1);
		}
		if (b.key == UK.codex_progress_back)
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this);
		}
	}

	public void ChangePageBy(int dir)
	{
		// With 45 runs, GetMaxPage is (45-1)/20 = 2, so pages 0 to 2; with no runs, (0-1)/20
		// truncates to 0.
		page = Mutil.Clamp(page + dir, 0, GetMaxPage());
	}

	/// <summary>
	/// Only subRoute is claimed; clearing it lets the list render again.
	/// </summary>
	public override bool TryCloseSubRoute(G g, Route r, object? arg)
	{
		if (r == subRoute)
		{
			subRoute = null;
			return true;
		}
		return false;
	}
}
