/*
 * Shows the progress screen: a heading and the progress panel slide in over a vault background.
 * The Continue button and gamepad B both leave the screen through LeaveScreen, which closes this
 * route.
 */
using torberel.text;
using FMOD;
using FSPRO;
using Microsoft.Xna.Framework;
using System;
using System.Runtime.CompilerServices;

namespace CobaltCore;

public partial class RunSummaryProgress : Route, OnInputPhase, OnMouseDown
{
    /// <summary>
    /// Grows by g.dt every render and drives the slide-in offset.
    /// </summary>
    public double introAnimTime = 0;
    
	public override bool GetShowCockpit() => false;
	
	public override bool CanBeDeadHere() => true;

	public override void Render(G g)
	{		
        // The offset is read before the increment, so the first frame uses time 0.
        int num = Vault.GetSlideIn(introAnimTime);
        introAnimTime += g.dt;
        BGVault.DrawVaultBg(g, default(Vec));
		int num2 = 80;
		int num3 = 480 - num2 * 2;
		int num4 = 8;
		// Panel width 480 - 160 = 320 plus 8 padding per side, centered on 240: x 72, width 336.
		Draw.Rect(240.0 - (double)((float)num3 / 2f) - (double)num4, 0.0, (float)num3 + (float)num4 * 2f, 270.0, Colors.black.fadeAlpha(0.9));
		int num5 = 70;
		Draw.Text(Loc.T("runSummary.progress", "PROGRESS"), (double)((float)G.screenSize.x / 2), num5 + num, DB.stapler, Colors.textMain, align: TAlign.Center);
		g.Push(null, new Rect((int)(G.screenSize.x / 2.0 - 70.0), num5 + 30 + num), onInputPhase: this);

		Progress.Render(g, g.state);

		g.Pop();

		SharedArt.ButtonText(
			g,
			new Vec(413.0, 228.0),
			UK.runSummary_continue,
			Loc.T("uiShared.btnContinue"),
			onMouseDown: this
		);
	}

	public void OnMouseDown(G g, Box b)
	{
		if (b.key == UK.runSummary_continue)
		{
			Audio.Play(FSPRO.Event.Click);
			LeaveScreen(g);
		}
	}

	/// <summary>
	/// The single exit used by both the button and the gamepad.
	/// </summary>
	public void LeaveScreen(G g)
	{
		g.CloseRoute(this);
	}
	
	public override MusicState? GetMusic(G g) => Music.@void;
	
	public void OnInputPhase(G g, Box b)
	{
		if (Input.GetGpDown(Btn.B, true))
		{
			Audio.Play(FSPRO.Event.Click, true);
			LeaveScreen(g);
		}
	}
}
