using System;
using FSPRO;
using Microsoft.Xna.Framework.Input;
using torberel.text;

/// <summary>
/// Asks, in the deletion chamber, whether to delete the card picked in CardBrowse's delete mode.
/// Yes removes the card from wherever it is and closes with CCResult.Confirm, which closes the
/// browser as well; cancel closes with no result and goes back to the browser to pick again.
/// </summary>
public class ConfirmCard : Route, OnMouseDown, OnInputPhase
{
	public int cardId;

	public override void Render(G g)
	{
		if (g.state.FindCard(cardId) is not Card card)
		{
			g.CloseRoute(this);
			return;
		}

		g.Push(onInputPhase: this);
		Draw.Sprite(Spr.cockpit_deletionChamber, 0, 0);
		// The same pulsing red as the browser's delete mode behind it.
		Draw.Fill(Colors.redd.gain(Mutil.Remap(-1, 1, 0.05, 0.1, Math.Sin(g.state.time * 4))), BlendMode.Add);
		Draw.Text(Loc.T("confirmCard.title", "Delete this card?"), 240, 50, color: Colors.textBold, align: TAlign.Center);
		card.Render(g, new Vec(211, 70), DB.fakeState, ignoreAnim: true);

		SharedArt.ButtonText(g, new Vec(170, 190), UK.cardRemove_yes, Loc.T("confirmCard.yes", "Delete"), textColor: Colors.downside, onMouseDown: this);
		SharedArt.ButtonText(g, new Vec(250, 190), UK.cardbrowse_cancel, Loc.T("uiShared.btnCancel"), onMouseDown: this, platformButtonHint: Btn.B);
		g.Pop();
	}

	public void OnMouseDown(G g, Box b)
	{
		if (b.key == UK.cardRemove_yes)
		{
			Audio.Play(Event.CardHandling);
			g.state.RemoveCardFromWhereverItIs(cardId);
			g.CloseRoute(this, CCResult.Confirm);
		}
		else if (b.key == UK.cardbrowse_cancel)
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this);
		}
	}

	public void OnInputPhase(G g, Box b)
	{
		if (Input.GetGpDown(Btn.B) || Input.GetKeyDown(Keys.Escape))
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this);
		}
	}
}
