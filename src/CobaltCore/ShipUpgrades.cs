/*
 * Runs a queue of card actions against the player's ship, one after another, and draws the result
 * as a ship status screen. Once the intro timer fills, each Render call advances the queue and
 * then draws the ship and an upgrade-text row for each finished, running and waiting action. When
 * the queue empties and the outro timer fills, a Continue button appears that closes the route.
 */
using torberel.text;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore
{
	public class ShipUpgrades : Route, OnMouseDown
	{
		/// <summary>
		/// Actions waiting to run, taken from the front, so list order is play order.
		/// </summary>
		public List<CardAction> actionQueue = new();
		public List<CardAction> completedActions = new();

		public double introTimer = 0;
		public double outroTimer = 0;

		private const double INTRO_TIME = 0.75;
		private const double OUTRO_TIME = 0.75;
		public string? extraArt;

		public CardAction? currentAction;
		public override bool GetShowOverworldPanels() => true;
		public override void Render(G g)
		{
			if (introTimer >= INTRO_TIME)
			{
				// A new Combat is built every frame and passed to Begin and Update, so nothing
				// held in it carries over between frames.
				Combat c = new();

				// Actions whose timer is already zero or less finish in the same pass, so several
				// can complete in one frame. The first action with time left gets one Update, and
				// the loop stops until the next frame.
				while (currentAction != null || actionQueue.Count > 0)
				{
					if (currentAction == null && actionQueue.Count > 0)
					{
						currentAction = actionQueue[0];
						actionQueue.RemoveAt(0);
						currentAction.Begin(g, g.state, c);
					}
					if (currentAction != null && currentAction.timer <= 0)
					{
						completedActions.Add(currentAction);
						currentAction = null;
					}
					if (currentAction != null)
					{
						currentAction.Update(g, g.state, c);
						break;
					}
				}
			}

			Ship s = g.state.ship;
			Rect shipRect = s.GetShipRect();
			Vec aligned = new Vec(240, 135) - new Vec(shipRect.w / 2, 10);

			introTimer = Math.Min(introTimer + g.dt, INTRO_TIME);

			if (actionQueue.Count == 0 && currentAction == null)
				outroTimer = Math.Min(outroTimer + g.dt, OUTRO_TIME);

			List<CardAction> actions = completedActions.ToList();
			if (currentAction != null)
				actions.Add(currentAction);
			actions.AddRange(actionQueue);

			Draw.Sprite(Spr.bg_rewards, 0,0);
			Draw.Sprite(Spr.effects_glow_512, 240, 135, false, false, 0, null, new Vec(.5, .5), color: new Color(0, 1, 1, 1).gain(0.2), blend: BlendMode.Screen);
			s.DrawShip(g, aligned);
			PFX.RenderScreenSpace(g.dt);
			Voronois.DustMotes(g, 40, Colors.defaultDust, g.state.time, G.screenSize / 2, G.screenSize);
			Draw.Sprite(Spr.cockpit_cockpit, -50, -50, color: g.state.map.GetCockpitTint());

			if(outroTimer >= OUTRO_TIME)
				SharedArt.ButtonText(g, new Vec(210, 205), UK.shipUpgrades_continue, Loc.T("uiShared.btnContinue"), null, null, false, this, null, null, null, null, true, maxTextWidth: 50);
			s.RenderShipUI(g, aligned, "shipUpgrade_shipPreview", false, true, true);

			Draw.Text(Loc.T("shipUpgrades.shipStatus", "SHIP STATUS"), 366, 23, dropShadow: Colors.black, color: new Color("e86eff"));
			// Only actions with text take a row, so rows sit 9 px apart from y 33; the third shown
			// entry lands at 33 + 9 * 2 = 51.
			int j = 9, i = 0;
			foreach (CardAction c in actions)
			{
				string? upgradeText = c.GetUpgradeText(g.state);
				if (upgradeText != null)
				{
					Color defaultColor = new Color("77c0ff");
					Color currentColor = Colors.white;
					Draw.Text(upgradeText, 366, 33 + (j * i++), dropShadow: Colors.black, color: currentAction == c ? currentColor : defaultColor);
				}
			}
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
