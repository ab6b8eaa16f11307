using FSPRO;
using Microsoft.Xna.Framework.Input;
using torberel.text;

/// <summary>
/// The main menu's CODEX screen: the player's progress bars beside a list of the codex sections
/// (every card, artifacts, logbook, run history, credits). A picked section opens as subRoute and
/// draws instead of this screen until it closes itself.
/// </summary>
public class Codex : Route, OnMouseDown, OnInputPhase
{
	public Route? subRoute;

	public override bool GetShowCockpit() => false;

	private static (string name, Func<Route> open)[] Sections() =>
	[
		(Loc.T("codex.cards", "CARDS"), () => new CardBrowse { browseSource = CardBrowse.Source.Codex }),
		(Loc.T("artifactBrowse.title", "ARTIFACTS"), () => new ArtifactBrowse()),
		(Loc.T("codex.logbook", "LOGBOOK"), () => new LogBook()),
		(Loc.T("codex.runHistory", "RUN HISTORY"), () => new RunHistoryList()),
		(Loc.T("codex.credits", "CREDITS"), () => new Credits { accessedFromMenu = true }),
	];

	public override void Render(G g)
	{
		if (subRoute != null)
		{
			subRoute.Render(g);
			return;
		}

		SharedArt.DrawEngineering(g);
		g.Push(onInputPhase: this);
		Draw.Text(Loc.T("mainMenu.codex", "CODEX"), 240, 24, DB.stapler, Colors.textMain, align: TAlign.Center);

		var sections = Sections();
		for (int i = 0; i < sections.Length; i++)
			SharedArt.MenuItem(g, new Vec(50, 70 + i * 19), 150, false, new UIKey(UK.codex_section, i), sections[i].name, this);

		g.Push(null, new Rect(290, 76, 0, 0));
		Progress.Render(g, g.state);
		g.Pop();

		SharedArt.ButtonText(g, new Vec(413, 228), UK.codex_back, Loc.T("uiShared.btnBack"), onMouseDown: this, platformButtonHint: Btn.B);
		g.Pop();
	}

	public void OnMouseDown(G g, Box b)
	{
		Audio.Play(Event.Click);
		if (b.key?.ValueFor(UK.codex_section) is int i)
			subRoute = Sections()[i].open();
		else if (b.key == UK.codex_back)
			g.CloseRoute(this);
	}

	public void OnInputPhase(G g, Box b)
	{
		if (Input.GetGpDown(Btn.B) || Input.GetKeyDown(Keys.Escape))
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this);
		}
	}

	public override bool TryCloseSubRoute(G g, Route r, object? arg)
	{
		if (subRoute == r)
		{
			subRoute = null;
			return true;
		}
		return subRoute?.TryCloseSubRoute(g, r, arg) ?? false;
	}
}
