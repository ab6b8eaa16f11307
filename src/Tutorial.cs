/*
 * Selects and shows at most one tutorial blurb per frame, and blocks the rest of the UI while it
 * is up. During a frame, the Attach methods inspect UI boxes, cards, enemy statuses and ship
 * parts, and offer candidate items through Add. Add skips keys already in storyVars.tutorial and
 * keeps the candidate with the lowest order. OnFrameDone then clears the choice, so it must be
 * offered again on the next frame. Render builds up timeShown while the same key stays chosen, and
 * the Will/Try methods and DoInput use that time and idleTime to decide when input is accepted.
 * Dismissing a blurb records its key so it is not offered again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;

public class Tutorial
{
	/// <summary>
	/// Key of the item chosen on the previous Render call, or null; comparing against it tells
	/// Render whether the same blurb is still up.
	/// </summary>
	public string lastKey;

	private const double DISMISS_MIN_TIME = 0.5;

	private const double APPEAR_DELAY_TIME = 0.5;

	/// <summary>
	/// Seconds the current key has stayed chosen. It resets to zero when the key changes, on
	/// dismissal, and when activity follows a long idle while the demo flag is on.
	/// </summary>
	public double timeShown = 0.0;

	public const double SHADOW_ANIM_TIME = 0.25;

	/// <summary>
	/// Seconds since the last mouse movement or gamepad press, advanced in DoInput.
	/// </summary>
	public double idleTime = 0.0;

	private const double IDLE_TIME_MAX = 20.0;

	/// <summary>
	/// Lowest-order candidate offered this frame; non-null means a blurb is active and input
	/// elsewhere is blocked.
	/// </summary>
	public TutorialItem? item;

	public bool IsBlockingInput()
	{
		return item != null;
	}

	/// <summary>
	/// While a blurb is active, only the box whose key equals allowBoxKey may take focus; an item
	/// without allowBoxKey blocks focus everywhere.
	/// </summary>
	public bool WillAllowFocusOn(Box b)
	{
		if (item != null)
		{
			if (item.allowBoxKey.HasValue)
			{
				return item.allowBoxKey == b.key;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Same rule as for focus, except nothing passes until IsReadyForInput, so a fresh blurb cannot
	/// be clicked through in its first second.
	/// </summary>
	public bool WillAllowInputOn(Box b)
	{
		if (item != null)
		{
			if (!IsReadyForInput())
			{
				return false;
			}
			if (item.allowBoxKey.HasValue)
			{
				return item.allowBoxKey == b.key;
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// Input on the allowed box also dismisses the blurb, so it is marked seen when the box accepts
	/// the input.
	/// </summary>
	public bool TryInputOn(G g, Box b)
	{
		if (WillAllowInputOn(b))
		{
			MarkCurrentSeen(g);
			return true;
		}
		return false;
	}

	public void Add(G g, string key, Vec pos, BlurbDir dir = BlurbDir.Up, double align = 0.0, Vec? focusPos = null, Vec? focusSize = null, double order = 0.0, UIKey? allowBoxKey = null, Btn? allowBtn = null, bool showStem = true, string? textKeyOverride = null)
	{
		// Keys already seen are never offered, and no key is offered when skipTutorial is set.
		if (!g.state.storyVars.skipTutorial && !g.state.storyVars.tutorial.Contains(key))
		{
			Add(new TutorialItem
			{
				key = key,
				textKeyOverride = textKeyOverride,
				pos = pos,
				focusPos = focusPos,
				focusSize = focusSize,
				order = order,
				dir = dir,
				align = align,
				allowBoxKey = allowBoxKey,
				allowBtn = allowBtn,
				showStem = showStem
			});
		}
	}

	public void Add(TutorialItem item)
	{
		// The strict comparison keeps the earliest of equal orders: with an order 3.0 item held, a
		// 2.0 candidate replaces it but another 3.0 does not.
		if (this.item == null || this.item.order > item.order)
		{
			this.item = item;
		}
	}

	/// <summary>
	/// Must run after each frame's rendering and input, so the next frame rebuilds the choice from
	/// scratch.
	/// </summary>
	public void OnFrameDone()
	{
		item = null;
	}

	public void DoInput(G g)
	{
		// Any mouse movement or gamepad press counts as activity.
		if (Input.lastMousePosPixels != Input.mousePositionPixels || Input.GetGpDown(Btn.Any))
		{
			// Coming back from more than 20 idle seconds with the demo flag on restarts the appear
			// delay, because the blurb was hidden in the meantime.
			if (FeatureFlags.DemoEyecatchTimeout && idleTime > IDLE_TIME_MAX)
			{
				timeShown = 0.0;
			}
			idleTime = 0.0;
		}
		else
		{
			idleTime += g.dt;
		}
		if (item == null || !IsReadyForInput())
		{
			return;
		}
		// A plain click or A press dismisses only items that name neither a box nor a button.
		// Items with allowBtn need that button, and items with only allowBoxKey are dismissed
		// through TryInputOn.
		bool flag = Input.mouseLeftDown || Input.GetGpDown(Btn.A);
		bool flag2 = false;
		if (!item.allowBoxKey.HasValue && !item.allowBtn.HasValue && flag)
		{
			flag2 = true;
		}
		if (item.allowBtn.HasValue && Input.GetGpDown(item.allowBtn.Value))
		{
			flag2 = true;
		}
		if (flag2)
		{
			MarkCurrentSeen(g);
		}
	}

	/// <summary>
	/// True once the blurb has been up for 1.0 second, unless idle time has reached IDLE_TIME_MAX
	/// while DemoEyecatchTimeout is on.
	/// </summary>
	private bool IsReadyForInput()
	{
		if (timeShown >= 1.0)
		{
			if (!(idleTime < IDLE_TIME_MAX))
			{
				return !FeatureFlags.DemoEyecatchTimeout;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same idle rule as IsReadyForInput but with the shorter APPEAR_DELAY_TIME, so the blurb shows
	/// at 0.5 s and accepts input from 1.0 s.
	/// </summary>
	private bool IsReadyToShow()
	{
		if (timeShown >= APPEAR_DELAY_TIME)
		{
			if (!(idleTime < IDLE_TIME_MAX))
			{
				return !FeatureFlags.DemoEyecatchTimeout;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Clearing item here lets the rest of the frame run unblocked; both timers restart for
	/// whichever blurb comes next.
	/// </summary>
	private void MarkCurrentSeen(G g)
	{
		if (item != null)
		{
			idleTime = 0.0;
			timeShown = 0.0;
			g.state.storyVars.tutorial.Add(item.key);
			item = null;
		}
	}

	public void Render(G g)
	{
		// A null item still updates lastKey, so a blurb that disappears and later returns starts
		// its timing over.
		string key = item?.key;
		if (lastKey == key)
		{
			timeShown += g.dt;
		}
		else
		{
			timeShown = 0.0;
		}
		lastKey = key;
		if (item != null && IsReadyToShow())
		{
			// Passing the time since the blurb appeared makes item animations start at zero: at a
			// timeShown of 0.75 the item receives 0.25.
			item.Render(g, timeShown - APPEAR_DELAY_TIME);
		}
	}

	public static bool Seen(G g, string key)
	{
		return g.state.storyVars.tutorial.Contains(key);
	}

	/// <summary>
	/// Walks every keyed UI box during combat and offers blurbs anchored to those boxes. In the
	/// first-enemy fight the blurbs form a chain, where most are offered only after an earlier key
	/// has been seen.
	/// </summary>
	public void AttachTutorialsByKey(G g)
	{
		foreach (Box box in g.boxes)
		{
			UIKey? uIKey = box.key;
			if (!uIKey.HasValue)
			{
				continue;
			}
			UIKey valueOrDefault = uIKey.GetValueOrDefault();
			// Non-combat routes offer nothing; this is checked per box.
			Combat combat = g.state?.route as Combat;
			if (combat == null)
			{
				continue;
			}
			if (combat.otherShip.ai is LightFighterFirstEnemyEver)
			{
				if (valueOrDefault.IsKey(UK.handOfCards) && !Seen(g, "1.1"))
				{
					Add(g, "1.1", box.rect.GetSide(0.0, 0.0) + new Vec(0.0, -5.0), BlurbDir.Up, 0.0, box.rect.GetSide(0.5, 0.5) + new Vec(0.0, 60.0), new Vec(300.0, 120.0), 1.0, null, null, showStem: false);
				}
				if (valueOrDefault.IsKey(UK.handOfCards) && Seen(g, "3.4"))
				{
					Btn? allowBtn = null;
					string textKeyOverride;
					// Console platforms get their own text key; a null override falls back to the
					// item key in TutorialItem.Render.
					switch (PlatformIcons.GetPlatform())
					{
					case Platform.NX:
						textKeyOverride = "3.5.nx";
						break;
					case Platform.Xbox:
						textKeyOverride = "3.5.xbox";
						break;
					case Platform.PS:
						textKeyOverride = "3.5.ps";
						break;
					default:
						textKeyOverride = null;
						break;
					}
					Add(g, "3.5", box.rect.GetSide(0.0, 0.0) + new Vec(0.0, -80.0), BlurbDir.Center, 0.0, box.rect.GetSide(0.0, 0.0) + new Vec(0.0, -80.0), new Vec(180.0, 60.0), 999.0, null, allowBtn, showStem: true, textKeyOverride);
				}
				if (valueOrDefault.IsKey(UK.combat_energy) && Seen(g, "1.2"))
				{
					Add(g, "1.3", box.rect.GetSide(1.0, 0.33), BlurbDir.Right, 0.0, box.rect.GetSide(0.5, 0.5), new Vec(64.0, 64.0), 2.0);
				}
				if (valueOrDefault.IsKey(UK.handOfCards) && Seen(g, "2.2"))
				{
					Add(g, "1.4.5", box.rect.GetSide(0.0, 0.0) + new Vec(0.0, -80.0), BlurbDir.Center, 0.0, box.rect.GetSide(0.0, 0.0) + new Vec(0.0, -80.0), new Vec(180.0, 60.0), 999.0);
				}
				// Offered only once energy is spent, that is, at zero or below.
				if (valueOrDefault.IsKey(UK.combat_endTurn) && Seen(g, "1.4.5") && combat.energy <= 0)
				{
					string textKeyOverride2;
					switch (PlatformIcons.GetPlatform())
					{
					case Platform.NX:
						textKeyOverride2 = "1.5.nx";
						break;
					case Platform.Xbox:
						textKeyOverride2 = "1.5.xbox";
						break;
					case Platform.PS:
						textKeyOverride2 = "1.5.ps";
						break;
					default:
						textKeyOverride2 = null;
						break;
					}
					// With a gamepad active the blurb waits for Y; otherwise it waits for input on
					// the end-turn box itself.
					Add(g, "1.5", box.rect.GetSide(-0.1, 0.25), BlurbDir.Left, 0.0, box.rect.GetSide(0.5, 0.5), new Vec(70.0, 40.0), 3.0, Input.gamepadIsActiveInput ? null : box.key, Input.gamepadIsActiveInput ? new Btn?(Btn.Y) : null, showStem: true, textKeyOverride2);
				}
				if (valueOrDefault.IsKey(UK.status, 11) && !Seen(g, "3.3"))
				{
					Vec statusPos = box.rect.xy + new Vec(12.0, -2.0).round();
					Add(g, "3.3", statusPos, BlurbDir.Up, 0.0, statusPos + new Vec(0.0, 4.0), new Vec(32.0, 32.0), 8.0);
				}
				// Tied to turn 2. With a gamepad the right trigger dismisses it; otherwise input
				// on the move button does.
				if (valueOrDefault.IsKey(UK.btn_move_right) && !Seen(g, "3.4") && combat.turn == 2)
				{
					Vec movePos = box.rect.xy + new Vec(5.0, 16.0);
					string textKeyOverride3;
					switch (PlatformIcons.GetPlatform())
					{
					case Platform.NX:
						textKeyOverride3 = "3.4.nx";
						break;
					case Platform.Xbox:
						textKeyOverride3 = "3.4.xbox";
						break;
					case Platform.PS:
						textKeyOverride3 = "3.4.ps";
						break;
					default:
						textKeyOverride3 = null;
						break;
					}
					Add(g, "3.4", movePos + new Vec(0.0, -25.0), BlurbDir.Up, 0.0, movePos + new Vec(8.0, 0.0), new Vec(50.0, 50.0), 9.0, Input.gamepadIsActiveInput ? null : box.key, Input.gamepadIsActiveInput ? new Btn?(Btn.TriggerR) : null, showStem: true, textKeyOverride3);
				}
			}
			// These two blurbs apply in any combat, not just the first-enemy fight; the midrow one
			// applies only to boxes right of x 120.
			if (valueOrDefault.IsKey(UK.midrow) && box.rect.x > 120.0 && !Seen(g, "4.1"))
			{
				Vec side = box.rect.GetSide(0.5, 0.5);
				g.tutorial.Add(g, "4.1", side + new Vec(0.0, 20.0), BlurbDir.Down, 0.0, side, new Vec(40.0, 40.0), 3.0);
			}
			if (valueOrDefault.IsKey(UK.envModifier_warning) && !Seen(g, "6.1"))
			{
				Vec side2 = box.rect.GetSide(0.5, 0.5);
				g.tutorial.Add(g, "6.1", side2 + new Vec(-55.0, 0.0), BlurbDir.Left, 0.0, side2, new Vec(80.0, 40.0), 3.0);
			}
		}
	}

	/// <summary>
	/// Cards are matched by type and hand position; ElementAtOrDefault yields null for a short
	/// hand, so the comparison then fails instead of throwing.
	/// </summary>
	public void AttachToCard(G g, Card card, Box b)
	{
		Combat combat = g.state?.route as Combat;
		if (combat != null && combat.otherShip.ai is LightFighterFirstEnemyEver)
		{
			if (card is CannonColorless && !Seen(g, "1.2") && combat.hand.ElementAtOrDefault(1) == card)
			{
				Add(g, "1.2", b.rect.GetSide(0.5, 0.0) + new Vec(1.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.12, 0.3), new Vec(25.0, 25.0), 3.0);
			}
			if (card is CannonColorless && !Seen(g, "1.4") && combat.hand.ElementAtOrDefault(1) == card)
			{
				Add(g, "1.4", b.rect.GetSide(0.5, 0.0) + new Vec(1.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.5, 0.5), new Vec(80.0, 100.0), 3.0, b.key);
			}
			if (card is BasicShieldColorless && !Seen(g, "2.2") && combat.hand.ElementAtOrDefault(0) == card)
			{
				Add(g, "2.2", b.rect.GetSide(0.5, 0.0) + new Vec(1.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.5, 0.5), new Vec(80.0, 100.0), 5.0, b.key);
			}
			if (card is DodgeColorless && !Seen(g, "3.2") && combat.hand.ElementAtOrDefault(1) == card)
			{
				Add(g, "3.2", b.rect.GetSide(0.5, 0.0) + new Vec(1.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.5, 0.5), new Vec(80.0, 100.0), 7.0, b.key);
			}
		}
		bool flag = true;
		if (g.state == null || flag)
		{
			return;
		}
		if (card.GetDataWithOverrides(g.state).exhaust)
		{
			Add(g, "cardtraits.exhaust", b.rect.GetSide(1.0, 0.0) + new Vec(-5.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.9, 1.0), new Vec(25.0, 25.0), 3.0);
		}
		if (card.GetDataWithOverrides(g.state).temporary)
		{
			Add(g, "cardtraits.temp", b.rect.GetSide(1.0, 0.0) + new Vec(-5.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.9, 1.0), new Vec(25.0, 25.0), 3.0);
		}
		if (card.GetDataWithOverrides(g.state).buoyant)
		{
			Add(g, "cardtraits.buoyant", b.rect.GetSide(1.0, 0.0) + new Vec(-5.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.9, 1.0), new Vec(25.0, 25.0), 3.0);
		}
		if (card.GetDataWithOverrides(g.state).singleUse)
		{
			Add(g, "cardtraits.single", b.rect.GetSide(1.0, 0.0) + new Vec(-5.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.9, 1.0), new Vec(25.0, 25.0), 3.0);
		}
		if (card.GetDataWithOverrides(g.state).flippable)
		{
			Add(g, "cardtraits.flippable", b.rect.GetSide(1.0, 0.0) + new Vec(-5.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.9, 1.0), new Vec(25.0, 25.0), 3.0);
		}
		if (card.GetDataWithOverrides(g.state).retain)
		{
			Add(g, "cardtraits.retain", b.rect.GetSide(1.0, 0.0) + new Vec(-5.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.9, 1.0), new Vec(25.0, 25.0), 3.0);
		}
		if (card.GetDataWithOverrides(g.state).recycle)
		{
			Add(g, "cardtraits.recycle", b.rect.GetSide(1.0, 0.0) + new Vec(-5.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.9, 1.0), new Vec(25.0, 25.0), 3.0);
		}
		if (card.GetDataWithOverrides(g.state).infinite)
		{
			Add(g, "cardtraits.infinite", b.rect.GetSide(1.0, 0.0) + new Vec(-5.0, -5.0), BlurbDir.Up, 0.0, b.rect.GetSide(0.9, 1.0), new Vec(25.0, 25.0), 3.0);
		}
	}

	public void AttachToEnemyStatus(G g, Ship ship, string status, Box bb)
	{
		Combat combat = g.state?.route as Combat;
		// Offered only for ships other than the player's, and only outside the first-enemy fight.
		if (combat != null && !(combat.otherShip.ai is LightFighterFirstEnemyEver) && ship != g.state.ship)
		{
			Vec xy = bb.rect.xy;
			g.tutorial.Add(g, "enemyStatus", xy + new Vec(10.0, 18.0), BlurbDir.Down, 0.0, xy + new Vec(10.0, 4.0), new Vec(30.0, 30.0), 4.0);
		}
	}

	public void AttachToPart(G g, Ship ship, Part part, Box bb)
	{
		Combat combat = g.state?.route as Combat;
		if (combat == null)
		{
			return;
		}
		// Attack intents get a different key on turn 1 and on turn 2 of the first-enemy fight.
		if (combat.otherShip.ai is LightFighterFirstEnemyEver)
		{
			if (part.intent is IntentAttack && combat.turn == 1)
			{
				Vec v = bb.rect.xy + new Vec(9.0, 28.0);
				g.tutorial.Add(g, "2.1", v + new Vec(0.0, 18.0), BlurbDir.Down, 0.0, v, new Vec(32.0, 32.0), 4.0);
			}
			if (part.intent is IntentAttack && combat.turn == 2)
			{
				Vec v2 = bb.rect.xy + new Vec(9.0, 28.0);
				g.tutorial.Add(g, "3.1", v2 + new Vec(0.0, 18.0), BlurbDir.Down, -0.5, v2, new Vec(32.0, 32.0), 6.0);
			}
		}
		// The part trait and intent blurbs below apply in every combat and to both ships.
		if (part.type == PType.empty)
		{
			Vec side = bb.rect.GetSide(0.5, 0.25);
			g.tutorial.Add(g, "parttrait.empty", side + new Vec(0.0, 18.0), BlurbDir.Down, -0.5, side, new Vec(24.0, 24.0), 7.0);
		}
		if (part.GetDamageModifier() == PDamMod.weak)
		{
			PartTutorialTooltip(g, bb, ship.isPlayerShip, "parttrait.weak");
		}
		if (part.GetDamageModifier() == PDamMod.armor)
		{
			PartTutorialTooltip(g, bb, ship.isPlayerShip, "parttrait.armor");
		}
		if (part.stunnable)
		{
			PartTutorialTooltip(g, bb, ship.isPlayerShip, "parttrait.concussable");
		}
		// Brittle parts whose brittleness is hidden get no tooltip.
		if (part.GetDamageModifier() == PDamMod.brittle && !part.brittleIsHidden)
		{
			PartTutorialTooltip(g, bb, ship.isPlayerShip, "parttrait.brittle");
		}
		if (part.intent is IntentAttack { status: not null })
		{
			Vec v3 = bb.rect.xy + new Vec(9.0, 28.0);
			g.tutorial.Add(g, "intent.attackStatus", v3 + new Vec(0.0, 12.0), BlurbDir.Down, 0.0, v3, new Vec(32.0, 32.0), 4.0);
		}
		if (part.intent is IntentAttack { cardOnHit: not null })
		{
			Vec v4 = bb.rect.xy + new Vec(9.0, 28.0);
			g.tutorial.Add(g, "intent.attackCard", v4 + new Vec(0.0, 12.0), BlurbDir.Down, 0.0, v4, new Vec(32.0, 32.0), 4.0);
		}
		if (part.intent is IntentGiveCard)
		{
			Vec v5 = bb.rect.xy + new Vec(9.0, 28.0);
			g.tutorial.Add(g, "intent.card_global", v5 + new Vec(0.0, 12.0), BlurbDir.Down, 0.0, v5, new Vec(32.0, 32.0), 4.0);
		}
		if (part.intent is IntentStatus { targetSelf: false })
		{
			Vec v6 = bb.rect.xy + new Vec(9.0, 28.0);
			g.tutorial.Add(g, "intent.status_global", v6 + new Vec(0.0, 12.0), BlurbDir.Down, 0.0, v6, new Vec(32.0, 32.0), 4.0);
		}
		if (part.intent is IntentSpawn || part.intent is IntentMissile)
		{
			Vec v7 = bb.rect.xy + new Vec(9.0, 28.0);
			g.tutorial.Add(g, "intent.spawn", v7 + new Vec(0.0, 12.0), BlurbDir.Down, 0.0, v7, new Vec(32.0, 32.0), 4.0);
		}
	}

	/// <summary>
	/// Player parts get an anchor 75% down the box, with the blurb 18 px above pointing up. Enemy
	/// parts get an anchor 25% down, with the blurb 18 px below pointing down.
	/// </summary>
	public static void PartTutorialTooltip(G g, Box bb, bool isPlayer, string key)
	{
		Vec side = bb.rect.GetSide(0.5, isPlayer ? 0.75 : 0.25);
		g.tutorial.Add(g, key, side + new Vec(0.0, isPlayer ? (-18) : 18), isPlayer ? BlurbDir.Up : BlurbDir.Down, -0.5, side, new Vec(24.0, 24.0), 7.0);
	}
}
