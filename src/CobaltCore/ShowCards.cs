/*
 * Shows the cards whose ids are listed, fanned out over a pulsing red chamber backdrop with a
 * localized message, until Continue closes the route.
 */
using torberel.text;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore
{
	public class ShowCards : Route, OnMouseDown
	{
		public string? messageKey;
		public List<int> cardIds = new List<int>();

		public override void Render(G g)
		{
			// Ids that FindCard cannot resolve are dropped rather than drawn.
			List<Card> cards = cardIds.Select(cid => g.state.FindCard(cid)).Where(c => c != null).ToList();
			CardUtils.FanOut(cards, new Vec(240, 90), 60);
			foreach (Card card in cards)
				card.UpdateAnimation(g, true, false);


			Draw.Sprite(Spr.cockpit_deletionChamber);
			// The sine is remapped from -1..1 to a red gain of 0.05..0.1, pulsing about once every
			// 1.57 seconds.
			Draw.Fill(Colors.redd.gain(Mutil.Remap(-1, 1, 0.05, 0.1, Math.Sin(g.state.time * 4))), BlendMode.Add);
			Draw.Text(Loc.T(messageKey), 240, 69, align: TAlign.Center, color: Colors.textBold, dropShadow: Colors.black);
			SharedArt.ButtonText(g, new Vec(210, 193), UK.shipUpgrades_continue, Loc.T("uiShared.btnContinue"), null, null, false, this, null, null, null, null, true, maxTextWidth: 50);

			foreach (Card card in cards)
				card.Render(g, null, DB.fakeState);

		}

		public void OnMouseDown(G g, Box b)
		{
			if (b.key == UK.shipUpgrades_continue)
			{
				Audio.Play(FSPRO.Event.Click);
				g.CloseRoute(this);
			}
		}

		
	}
}
