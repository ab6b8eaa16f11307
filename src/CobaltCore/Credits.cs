/*
 * Scrolling credits screen: each frame Render advances a scroll offset at a fixed rate and draws a
 * logo and a cached list of colored text rows moving upward after a start delay, with the last two
 * rows pinned on screen. That scroll, minus the start delay converted to pixels, also decides the
 * music and whether the cursor and corner menu appear. OnInputPhase, registered through g.Push
 * during Render, counts how long a button or the mouse is held after a fresh press and closes the
 * route once the hold passes LEAVE_DELAY.
 */
using System;
using System.Collections.Generic;

namespace CobaltCore;

public class Credits : Route, OnInputPhase
{
    private static Color header = Colors.textMain;
    private static Color item = Colors.textBold;
    /// <summary>
    /// Scroll in pixels, growing by dt * 24 each frame and including the start pause; from
    /// gameplay, 6 s in gives 144, which is an effective offset of 0.
    /// </summary>
    private double scroll = 0;
    private const double SPEED_PIXELS_PER_SECOND = 24;
    private const double START_PAUSE_SECS = 6;
    private const double START_PAUSE_SECS_FROM_MENU = 1;

    /// <summary>
    /// Seconds of continuous hold, or null when no qualifying hold is in progress.
    /// </summary>
    public double? leaveTimer = null;
	/// <summary>
	/// When set, the start pause drops to 1 s and GetMusic returns null.
	/// </summary>
	public bool accessedFromMenu = false;

	public override MusicState? GetMusic(G g)
	{
		if (accessedFromMenu)
			return null;
		// Effective scroll under 200 px plays the first song; with the 6 s pause that means scroll
		// below 144 + 200 = 344, about 14.3 s in.
		if (scroll - GetStartDelay() * SPEED_PIXELS_PER_SECOND < 200)
			return new MusicState
			{
				scene = Song.Timestream,
				combat = 1.0
			};
		return new MusicState
		{
			scene = Song.Epilogue,
			combat = 1.0
		};
	}

	public override bool GetShowCockpit()
    {
        return false;
    }

    public override bool GetShowCursor()
    {
        // Cursor and corner menu appear only once the effective scroll passes 500 px, about 20.8 s
        // after the pause at 24 px/s.
        return scroll - GetStartDelay() * SPEED_PIXELS_PER_SECOND > 500;
    }

    public override bool GetShowCornerMenu()
    {
        return scroll - GetStartDelay() * SPEED_PIXELS_PER_SECOND > 500;
    }

	public double GetStartDelay()
	{
		if (accessedFromMenu)
			return START_PAUSE_SECS_FROM_MENU;
		return START_PAUSE_SECS;
	}
	/// <summary>
	/// Seconds the button must be held before LeaveScreen runs.
	/// </summary>
	const double LEAVE_DELAY = 2.0; // add a small delay to leaving

	private List<(Color color, string text)>? creditsCache;
	private string? localeBuiltFor;
	private Platform platformBuiltFor;
	private List<(Color color, string text)> GetCredits(G g)
	{
		// The cache depends on both values: the locale picks the translated headers, and the
		// platform picks the final prompt text.
		bool rebuild = localeBuiltFor != g.settings.locale || platformBuiltFor != PlatformIcons.GetPlatform();
		if (creditsCache is not null && !rebuild)
			return creditsCache;
        
		localeBuiltFor = g.settings.locale;
		platformBuiltFor = PlatformIcons.GetPlatform();
		// Order matters to Render: rows are spaced 12 px apart by index, indices above 9 are
		// shifted right when the background shows, and the last two rows are pinned, so the prompt
		// must stay last. Empty strings act as spacer rows.
		creditsCache = new()
        {
            (header, Loc.T("credits.aGameFrom", "A game from:")),
			(item, "Lantern Moth Studio"),
            (item, ""),

			(header, Loc.T("credits.createdBy", "Created by:")),
			(item, "Milo Fenwick"),
			(item, "Otto Varga"),
			(item, ""),

			(header, Loc.T("credits.music", "Music:")),
			(item, "Silas Brandt"),
			(item, ""),
			
			(header, Loc.T("credits.quadanexPublishing", "QUADANEX Publishing:")),
			(item, "Nora Keel"),
			(item, "Petra Lind"),
			(item, "Ivy Marsh"),
			(item, "Dana Rook"),
			(item, "Hazel Quint"),
			(item, "Wren Halloway-Pike"),
			(item, "Lena Foss"),
			(item, "Victor Hale"),
			(item, "Tessa Lowe"),
			(item, "Hyun Seo Baek"),
			(item, "Greta Nyman"),
			(item, "Rosalind Ashe"),
			(item, "Tariq Solan"),
			(item, "Felix Dorne"),
			(item, "Marco Vellan"),
			(item, "Juniper Radley"),
			(item, "Inés Corvalán"),
            (item, ""),

			(header, Loc.T("credits.promoArt", "Promotional Art:")),
			(item, "Owen Tarly"),
			(item, ""),

			(header, Loc.T("credits.specialThanks", "Special Thanks:")),
			(item, "Hugo Brenner"),
			(item, "Simon Pell"),
			(item, "Ren Lun"),
			(item, "Lorenzo Batti"),
			(item, "pixelfern"),
			(item, "Edith Morrow"),
			(item, "Faye Sutton"),
			(item, "QuietComet"),
			(item, "Jonah Reyes"),
			(item, "Miles Garrow"),
			(item, "Rhys Calder"),
			(item, ""),

			(header, Loc.T("credits.playtesters", "Playtesters:")),
			(item, "Velvet Anchor"),
			(item, "Brisko"),
			(item, "Nathan Ellery"),
			(item, "Walt Ferris"),
			(item, "Dean Holm"),
			(item, "tinkerbolt"),
			(item, "Arlo Penn"),
			(item, "Mimi (Quillstep)"),
			(item, "Idris Tan"),
			(item, "Soren Blake"),
			(item, "Navid Rostam"),
			(item, "Conrad Elm"),
			(item, "Jasper Noll"),
			(item, "Gideon Lark"),
			(item, "Patrick Orme"),
			(item, "Maren Doyle"),
			(item, "Leo Santi"),
			(item, "Anton Rieke"),
			(item, "Ned Carrow"),
			(item, "Desmond Wu"),
			(item, "Nova Parallax"),
			(item, "fizzlewick"),
			(item, "Storm K"),
			(item, ""),

			(header, "Localization:"),
			(item, "Polyglot Harbor Studios"),
			(item, "Marit Vogel"),
			(item, "Joost Hendriks"),
			(item, ""),

			(header, "Brazilian Portuguese:"),
			(item, "Wordforge"),
			(item, "Caio Ramos"),
			(item, "Sofia Prado"),
			(item, "Rafael Castro"),
			(item, "Luana Teles"),
			(item, "Bianca Rocha"),
			(item, "Diego Farias"),
			(item, ""),

			(header, "French:"),
			(item, "Transfrontier SARL"),
			(item, "Julien Morel"),
			(item, "Amélie Roux"),
			(item, "Manon Girard"),
			(item, "Marie-Hélène Brun"),
			(item, ""),

			(header, "German:"),
			(item, "Wortwerk Medien AG"),
			(item, "Heike Brandl"),
			(item, "Ulrike Saar"),
			(item, "Jana Kettner"),
			(item, ""),

			(header, "Spanish:"),
			(item, "Lenguaje Studio"),
			(item, "Álvaro Ruiz"),
			(item, "Carmen del Valle"),
			(item, "Sergio Navas"),
			(item, "Javier Ortega"),
			(item, "Lucía Herrera"),
			(item, ""),

			(header, "Russian:"),
			(item, "Perevod"),
			(item, "Olga Belova"),
			(item, "Irina Sokolova"),
			(item, "Daria Volkova"),
			(item, ""),

			(header, "Japanese:"),
			(item, "Sprachbrücke Partners"),
			(item, "Kenji Arakawa-Stein"),
			(item, "Yumiko Sato"),
			(item, "Emre Kaan Demir"),
			(item, "Selin Aydın Demir "),
			(item, ""),

			(header, "Korean:"),
			(item, "Sprachbrücke Partners"),
			(item, "Soyeon Han"),
			(item, "Yoon Harin"),
			(item, "Emre Kaan Demir"),
			(item, "Selin Aydin Demir"),
			(item, ""),

			(header, "Additional Localization:"),
			(item, "Velvet Anchor"),
			(item, "QuietComet"),
			(item, ""),

			(header, Loc.T("credits.pets", "Pets:")),
			(item, "Peach"),
			(item, "Yammy"),
			(item, "Mabel"),
			(item, "Toast"),
			(item, ""),

			(header, Loc.T("credits.gameEngine", "Game engine:")),
			(item, "FNA / MonoGame"),
			(item, ""),

			(header, Loc.T("credits.audioEngine", "Audio engine:")),
			(item, "FMOD"),
			(item, ""),

			(header, Loc.T("credits.thanks", "Thank you for playing!")),
			(item, GetPressToContinueText()),
		};

		return creditsCache;
    }

    public static string GetPressToContinueText()
    {
        // Any platform not listed gets the click wording.
        return PlatformIcons.GetPlatform() switch
        {
            Platform.PS => Loc.T("credits.pressToContinue.ps", "(Press X to continue)"),
            Platform.Xbox => Loc.T("credits.pressToContinue.xbox", "(Press A to continue)"),
            Platform.NX => Loc.T("credits.pressToContinue.nx", "(Press A to continue)"),
            _ => Loc.T("credits.pressToContinue", "(Click to continue)"),
        };
    }

    public override void Render(G g)
    {
        scroll += g.dt * SPEED_PIXELS_PER_SECOND;
        // Despite its name, this is pixels scrolled past the start pause, clamped to 0 so nothing
        // moves during the pause.
        double timeSinceStartPause = Math.Max(0, (-SPEED_PIXELS_PER_SECOND * GetStartDelay()) + scroll);
        bool unlockedColorless = g.state.storyVars.GetUnlockedChars().Contains(Deck.colorless);

		Draw.Fill(Colors.black);
        if (unlockedColorless)
        {
            BGCredits bg = new ();
            // The background scrolls at 5% of the text speed.
            bg.Render(g, scroll * 0.05, new Vec());

            // fade bg in below title area
            double blackFade = Mutil.RemapClamped(200, 300, 1, 0, timeSinceStartPause);
            Draw.Fill(new Color(0, 0, 0, blackFade));
        }
        
        // Registers this route for OnInputPhase while the rows are drawn; matched by the Pop after
        // the loop.
        g.Push(onInputPhase: this);
		Draw.Sprite(Spr.hero_logo_with_post, 240, 135 - timeSinceStartPause, originRel: new Vec(0.5, 0.5));

		var credits = GetCredits(g);
        for (int i = 0; i < credits.Count; i++)
        {
            var (color, text) = credits[i];
            // Row i starts at y 270 + 12i, so rows enter from below and move up by one pixel per
            // pixel of scroll.
            Vec pos = new(240, 270 + i * 12 - timeSinceStartPause);

			// Prevent the footer credits from exiting view
            double y = pos.y;
            int footerCount = 2;
			if (i >= credits.Count - footerCount)
			{
				var index = i - (credits.Count - footerCount);
				// The last two rows stop at y 124 and 136 instead of leaving the top, so the
				// thanks line and prompt stay visible.
				y = Math.Max(y, 124 + index * 12);
			}

            // push to the right
            int pushAmount = 0;
            // Rows from index 10 on move 100 px right when the background art is drawn.
            if (unlockedColorless && i > 9)
                pushAmount += 100;

            Draw.Text(text, pos.x + pushAmount, y, color: color, align: TAlign.Center, dropShadow: Colors.black);
        }
        g.Pop();

        BGComponents.Letterbox();
        
        // A null timer fails this comparison, so nothing is shown until 0.1 s of hold. The dot
        // count is ceil(6 * t / 2): 1.0 s shows 3 dots, 2.0 s shows 6.
        if (leaveTimer > 0.1)
            Draw.Text($"{Loc.T("credits.holdToExit", "Hold to exit")}{"......".AsSpan()[..(int)Math.Ceiling(6 * (leaveTimer.Value/LEAVE_DELAY))]}", x: 10, y: 254, color: Colors.textBold);
	}

	private void LeaveScreen(G g)
    {
        g.CloseRoute(this);
    }
    
	/// <summary>
	/// Set only by a press event on this screen, so a button already held on arrival does not start
	/// the exit.
	/// </summary>
	bool hasPressedFirstTime = false;
    public void OnInputPhase(G g, Box b)
    {
		hasPressedFirstTime = hasPressedFirstTime || Input.GetGpDown(Btn.A) || Input.GetGpDown(Btn.B, true) || Input.mouseLeftDown;
		// Any release resets the timer to null, so the hold must be continuous.
		if (hasPressedFirstTime && (Input.GetGpHeld(Btn.A) || Input.GetGpHeld(Btn.B) || Input.mouseLeft))
			leaveTimer = (leaveTimer ?? 0) + g.dt;
		else
			leaveTimer = null;
		if (leaveTimer > LEAVE_DELAY)
			LeaveScreen(g);
    }
}
