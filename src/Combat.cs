/*
 * Runs a single fight: it holds the player's hand, discard and exhaust piles, the enemy ship, the
 * midrow objects keyed by column, and a queue of CardActions. Each visible frame Update ticks
 * timers, lays out cards, updates midrow objects and effects, drains the action queue once the
 * intro has run half a second, and then CheckDeath ends the fight through PlayerWon or PlayerLost.
 * Mouse clicks and gamepad presses mostly become queued actions; TryPlayCard pays energy, queues
 * the card's actions and sends the card to a pile. While an action or click opens a sub-route,
 * routeOverride holds it, which stops the queue and hides the combat unless eyeballPeek is set.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Microsoft.Xna.Framework.Graphics;
using CobaltCore;
using Microsoft.Xna.Framework.Input;
using FSPRO;
using Newtonsoft.Json;
using torberel.text;

public partial class Combat : Route, IScriptTarget, OnMouseDown, OnMouseDownRight, OnInputPhase
{
	/// <summary>
	/// Hand cap: SendCardToHand diverts overflow cards to the discard pile, and DrawCards stops
	/// drawing once the hand reaches it.
	/// </summary>
	public const int MAX_HAND_SIZE = 10;
	/// <summary>
	/// From this hand size on, RenderCards passes 50 for every card except the last one in hand.
	/// </summary>
	public const int HANDSIZE_UI_TWEAK_THRESHOLD = 9;

	/// <summary>
	/// Set to the ship's baseEnergy in Make and lowered by each card's cost in TryPlayCard; a card
	/// is only playable while its cost is at most this value.
	/// </summary>
	public int energy;
	public Ship otherShip; // The enemy ship.
	/// <summary>
	/// Order matters: index 0 and the last index decide the autopilot moves in TryPlayCard and
	/// their preview in RenderCards.
	/// </summary>
	public List<Card> hand = new(); 
	/// <summary>
	/// When the draw pile runs out, DrawCards moves every card here back into the deck and
	/// reshuffles.
	/// </summary>
	public List<Card> discard = new();
	public List<Card> exhausted = new();
	public Dictionary<int, StuffBase> stuff = new(); // Drones and missiles in the midrow, keyed by world x.
	public List<StuffBase> stuffOutro = new(); // Removed midrow things that are still animating out.
	[JsonIgnore]
	public HashSet<int> hilightedCards = new();
	public int turn;
	/// <summary>
	/// Raised by one per successful TryPlayCard; nothing in this class resets it.
	/// </summary>
	public int cardsPlayedThisTurn;

	/// <summary>
	/// Updated and pruned in UpdateFx, drawn in arena space in RenderBehindCockpit.
	/// </summary>
	public List<FX> fx = new List<FX>();

	/// <summary>
	/// Queue appends at the end while QueueImmediate inserts at index 0, so immediate actions run
	/// before everything already waiting.
	/// </summary>
	public List<CardAction> cardActions = new(); // The queue of things that should happen soon.
	/// <summary>
	/// Cleared once its timer drops to zero or below, which lets DrainCardActions start the next
	/// entry in the same frame.
	/// </summary>
	public CardAction currentCardAction; // The action that's still being run from the queue at each tick.
	/// <summary>
	/// Reset to null at the start of every RenderBehindCockpit pass.
	/// </summary>
	public Deck? hoveringDeck; // Card pile that the player is hovering over this frame.
	[JsonIgnore]
	public List<CardAction> actionLog = new(); // Just for debugging.

	/// <summary>
	/// Measured in ship-part columns; GetCamOffset turns it into pixels at 16 per column.
	/// </summary>
	public double camX;

	/// <summary>
	/// When set, PlayerWon queues no card, artifact or ship-upgrade offerings, though the rest of
	/// the win cleanup still runs.
	/// </summary>
	public bool noReward;

	/// <summary>
	/// Make replaces this with the fight modifier's BGOverride when the enemy AI supplies a
	/// modifier.
	/// </summary>
	public BG bg = new BGVanilla() {
		showPlanets = true
	};
	/// <summary>
	/// Set true in Update whenever PlayerCanAct holds; this class never sets it back to false. It
	/// gates the move and drone-shift buttons and their gamepad triggers.
	/// </summary>
	public bool isPlayerTurn;

	/// <summary>
	/// leftWall and rightWall are world columns drawn by RenderWalls; a wallDamage above zero
	/// switches to the hurt icon and glossary entry.
	/// </summary>
	public int? leftWall, rightWall, wallDamage;

	/// <summary>
	/// Chosen by the enemy AI in Make; GetTurnEnergy reads it for the binary-star bonus or penalty
	/// and RenderEnvHazard shows it.
	/// </summary>
	public FightModifier modifier;
	/// <summary>
	/// Toggled by the gamepad X button in OnInputPhase.
	/// </summary>
	public bool hideCardTooltips;

	public const double WARP_IN_DURATION = 0.25;
	/// <summary>
	/// Seconds since the combat first became visible; it drives the warp background, the queue
	/// start at 0.5 and every slide-in animation.
	/// </summary>
	public double introTimer;
	public const double LOW_PRIORITY_COMBAT_SHOUT_COOLDOWN = 10;
	/// <summary>
	/// Counts down to zero in Update.
	/// </summary>
	public double lowPriorityCooldown;

	/// <summary>
	/// A route drawn over the combat; while it is non-null the action queue stops draining and
	/// OnMouseDown ignores everything but the eyeball button.
	/// </summary>
	public Route routeOverride;

	[JsonIgnore]
	public int isHoveringEndTurn;
	[JsonIgnore]
	public int isHoveringMove;
	[JsonIgnore]
	public int isHoveringDroneMove;

	public string specialFight;

	public const double xPad = 5;
	public const double MAX_HAND_WIDTH = 260;
	public const double SHIP_UI_DELAY = 1;
	public const double INTRO_ANIMATION_DURATION = 0.5;
	/// <summary>
	/// The delay constants are passed with introTimer to Mutil.AnimHelper so the UI pieces slide in
	/// one after another instead of all at once.
	/// </summary>
	public const double CHAR_DELAY = 0;
	public const double CHAR_DELAY_PER = 0.1;
	public const double ENEMY_DELAY = 0.1;
	public const double DECK_DELAY = 0.3;
	public const double ENERGY_DELAY = 0.35;
	public const double DISCARD_DELAY = 0.4;
	public const double END_TURN_DELAY = 0.45;
	public const double PLAYER_SHIP_DELAY = 0;
	public const double ENEMY_SHIP_DELAY = 0.2;

	/// <summary>
	/// Seconds left on the full-hand popup: PulseFullHandWarning sets 1.5 and RenderFullHandWarning
	/// counts it down.
	/// </summary>
	public double fullHandWarning;
	/// <summary>
	/// Set to 0.5 when a card can't be afforded and decayed in Update; RenderEnergy divides by 0.5
	/// to blend the text colour and glow.
	/// </summary>
	public double pulseEnergyBad;
	public double pulseEnergyGood;
	/// <summary>
	/// Hides the sub-route's rendering so the fight shows through, while the combat still ignores
	/// clicks.
	/// </summary>
	public bool eyeballPeek;
	/// <summary>
	/// Only advances while the gamepad end-turn prompt glows, and resets to zero otherwise, so the
	/// glow's cosine pulse restarts each time.
	/// </summary>
	private double endTurnGlowTimer;

	/// <summary>
	/// Reused by RenderCards every frame so the hand can be split without new lists; front cards
	/// are drawn second and end up on top.
	/// </summary>
	private List<Card> _backCards = new();
	private List<Card> _frontCards = new();

	/// <summary>
	/// The play area inset 5 pixels from the left and right, 26 from the top and 8 from the bottom;
	/// the positions below are relative to it.
	/// </summary>
	public static Rect marginRect = new Rect(5, 26, G.screenRect.w - 10, G.screenRect.h - 26 - 8);
	public static Vec arenaPos = new Vec(73, 4);
	public static Vec deckPos = new Vec(38, 203);
	public static Vec energyPos = new Vec(1, marginRect.h - 30);
	public static Vec discardPos = new Vec(marginRect.w - 29, marginRect.h - 64);
	public static Vec exhaustPos = new Vec(marginRect.w - 52, marginRect.h - 53);
	public static Vec endTurnPos = new Vec(marginRect.w - 59 - 5, marginRect.h - 23);
	public static Vec gamepadCornerCta_top = new Vec(marginRect.w - 59 - 5, marginRect.h - 32);
	public static Vec gamepadCornerCta_bottom = new Vec(marginRect.w - 59 - 5, marginRect.h - 18);
	/// <summary>
	/// Anchor for the fanned hand, the move and drone-shift buttons and the full-hand popup.
	/// </summary>
	public static Vec cardCenter = new Vec(marginRect.w / 2, marginRect.h - 79);

	/// <summary>
	/// Player can only act if there aren't ongoing actions and both ships are alive.
	/// </summary>
	public bool PlayerCanAct(State s)
    {
        return currentCardAction == null && cardActions.Count == 0 && s.ship.hull > 0 && otherShip.hull > 0;
    }

    /// <summary>
    /// Builds the enemy from a deep copy of the AI, so changes made during the fight don't reach
    /// the passed-in object. With doForReal false only the enemy ship, the starting energy and the
    /// first queued action are set up; no run state, deck or hook is touched.
    /// </summary>
    public static Combat Make(State s, AI ai, bool doForReal = true)
	{
		Combat combat = new Combat();
		AI aiCopy = Mutil.DeepCopy(ai);
		combat.otherShip = aiCopy.BuildShipForSelf(s);
		combat.otherShip.xLerped = combat.otherShip.x;
		// The enemy starts at full shield, while the player's shield is zeroed below.
		combat.otherShip.Set(Status.shield, combat.otherShip.GetMaxShield());

		combat.energy = s.ship.baseEnergy;

		// An AEnemyTurn is the first thing in the queue, so it is the first action
		// DrainCardActions runs once the intro has passed.
		combat.Queue(new AEnemyTurn());

		if (doForReal)
		{
			s.storyVars.ResetAfterCombat();
			s.storyVars.afterCombat = ".after_" + aiCopy.character.type;

			// xLerped is set along with x so the player ship appears at column 7 without sliding
			// there.
			s.ship.xLerped = s.ship.x = 7;
			s.ship.Set(Status.shield, 0);

			s.ShuffleDeck(false);
			// Centers the camera on the ship: with 5 parts at column 7 this gives 7 + 2.5 = 9.5.
			combat.camX = s.ship.x + (s.ship.parts.Count / 2.0);

			// Start hooks run in a fixed order: enemy AI, then every artifact, then the modifier's
			// start actions.
			combat.otherShip.ai.OnCombatStart(s, combat);
            foreach (Artifact item in s.EnumerateAllArtifacts())
            {
                item.OnCombatStart(s, combat);
            }

            FightModifier m = combat.otherShip.ai.GetModifier(s, combat);
			if (m != null)
			{
				combat.modifier = m;
				combat.modifier.GetCombatStartActions(s, combat);
				combat.bg = combat.modifier.BGOverride();
			}
		}

		return combat;
	}

    public override void OnEnter(State s)
    {
		LogCombatStart(s);
	}


    private void LogCombatStart(State s)
    {
		Analytics.Log(s, "mapCombat", new { zone = s.map.GetZoneDialogueTag(), s.map.currentLocation, enemy = otherShip.ai.Key(), s.ship.hull, s.ship.hullMax });
	}

	private void LogCombatWin(State s)
	{
		// Win analytics are only sent when the state has a slot number.
		if (s.slot is int)
		{
			Analytics.Log(s, "mapCombat", new { zone = s.map.GetZoneDialogueTag(), s.map.currentLocation, enemy = otherShip.ai?.Key(), s.ship.hull, s.ship.hullMax, won = true });
		}
	}


	#region Main Loops

	public override void Update(G g)
	{
		State s = g.state;

		// The player's turn begins as soon as the queue is empty and both ships are alive.
		if (PlayerCanAct(s))
		{
			isPlayerTurn = true;
		}

		// A dead player drops any open sub-route, so the combat becomes visible again for the
		// death.
		if (g.state.ship.hull <= 0)
		{
			routeOverride = null;
		}

		// Camera positioning on combats.
		double cameraTarget = s.ship.xLerped + s.ship.parts.Count / 2.0;
		// During dialogue the camera aims 7 columns further left; SnapLerp eases camX toward the
		// target at speed 10 per second of g.dt.
		if (routeOverride is Dialogue)
		{
			cameraTarget -= 7;
		}
		camX = Mutil.SnapLerp(camX, cameraTarget, 10, g.dt);

		// The sub-route keeps updating even while the combat itself is hidden.
		routeOverride?.Update(g);

		// Everything below runs only while the combat is visible, so an open sub-route pauses
		// timers, the action queue and the enemy AI.
		if (IsVisible())
		{
			// Once either ship is dead, every crew and enemy speech bubble is cleared each frame.
			if(EitherShipIsDead(g.state))
            {
                foreach (Character c in s.characters)
                {
                    c.shout = null;
                }
                Character enemyCharacter = otherShip.ai?.character;
                if (enemyCharacter != null)
                {
                    enemyCharacter.shout = null;
                }
            }

			// introTimer is exactly 0 only on the first visible frame, so the warp sound plays
			// once; the screen shakes for the first 0.1 seconds.
			if(introTimer == 0) Audio.Play(Event.WarpOut);
			introTimer += g.dt;
			if (introTimer <= 0.1) s.shake = 0.5;

			lowPriorityCooldown = Math.Max(0, lowPriorityCooldown - g.dt);

			pulseEnergyBad = Math.Max(0, pulseEnergyBad - g.dt);
			pulseEnergyGood = Math.Max(0, pulseEnergyGood - g.dt);

			// The first layout is instant so cards don't fly in from their stored positions.
			PositionCards(g, !hasPositionedCards);
			hasPositionedCards = true;

			UpdateDroneRowStuff(g);
			UpdateFx(g);

			// The queue waits the same 0.5 seconds as INTRO_ANIMATION_DURATION before any action
			// starts.
			if (introTimer > 0.5)
			{
				// Go through the list of queued actions and run them one by one until one is still running.
				DrainCardActions(g);
			}

			// Only the enemy ship is updated here, with particles turned off.
			otherShip.Update(g, enableParticles: false);

			otherShip.ai?.Update(g, s, this, otherShip);

			// Runs last so it sees the queue as this frame's drain left it.
			CheckDeath(g);
		}
	}

	/// <summary>
	/// Loss needs the player's death animation past 1 and an empty queue; win needs the same for
	/// the enemy, or an enemy escapeTimer above 1 on its own, since &amp;&amp; binds before ||.
	/// Losing to FinaleFrienemy restarts that fight with a fresh AI instead of ending the run.
	/// </summary>
	private void CheckDeath(G g)
	{
		State s = g.state;
		if(s.ship.hull <=0 && s.ship.deathProgress!=null)
		{
			// Shake grows with the death animation: deathProgress 0.8 gives 1 + 0.4 = 1.4.
			s.shake = 1 + s.ship.deathProgress.Value*0.5;
		}

		if (s.ship.deathProgress > 1 && EitherShipIsDeadAndQueueDone(g.state))
		{ //Lose
			if(otherShip.ai is FinaleFrienemy)
            {
				s.ChangeRoute(()=>Make(s,new FinaleFrienemy()));
            }
            else
			{
				PlayerLost(g);
			}
			
		}
		else if (otherShip.deathProgress > 1 && EitherShipIsDeadAndQueueDone(g.state) || (otherShip.escapeTimer > 1)) { //Win
			PlayerWon(g);
		}
	}

    private void PlayerLost(G g)
    {
		State s = g.state;
		// The enemy key is recorded before EndRun tears the run down.
		s.storyVars.RecordEnemyLostTo(otherShip.ai.Key());
		s.EndRun();
	}

	/// <summary>
	/// The order matters: cards are gathered back into the deck first so OnExitCombat and the
	/// discount reset reach every card, and hooks and story variables are settled before rewards
	/// are queued and the route changes.
	/// </summary>
	private void PlayerWon(G g)
	{
		State s = g.state;
		LogCombatWin(s);
		s.storyVars.RecordEnemyDefeated(otherShip.ai.Key());
		s.storyVars.combatsThisRun++;
		s.map.GetCurrent().wasCleared = true;
		ReturnCardsToDeck(s);
		foreach (Card c in s.deck)
		{
			c.OnExitCombat(s, this);
			c.discount = 0;
		}

		foreach (Character ch in s.characters)
		{
			ch.shout = null;
		}

		s.storyVars.ResetAfterCombat();
		foreach (Artifact a in s.EnumerateAllArtifacts())
		{
			a.OnCombatEnd(s);
		}

		// Temp cards are destroyed through the rewards queue rather than at once; the finale and
		// run-win branches below clear that queue and remove them directly instead.
		s.rewardsQueue.Queue(new ADestroyAllTempCards());

		s.ship.ResetAfterCombat();

		{
			bool isWin = false;
			bool wasFinale = otherShip.ai is FinaleFrienemy;


			// Rewards and the run-win check only apply when the current map marker is a MapBattle.
			if (s.map.markers[s.map.currentLocation].contents is MapBattle mapFight)
			{
				// Beating a boss in the final zone wins the run, and that branch queues no
				// rewards.
				isWin = mapFight.battleType == BattleType.Boss && s.map.IsFinalZone();

				if (!noReward)
				{
					if (mapFight.battleType == BattleType.Elite)
					{
						// The hull gain is queued twice: as a max-hull increase and as an equal
						// heal.
						if (s.ship.hpGainFromEliteKills != 0)
							s.rewardsQueue.Queue(new AShipUpgrades()
							{
								actions =
								{
									new AHullMax() { amount = s.ship.hpGainFromEliteKills, targetPlayer = true },
									new AHeal() { healAmount = s.ship.hpGainFromEliteKills, targetPlayer = true }
								}
							});
						s.rewardsQueue.Queue(new ACardOffering() { amount = 3, battleType = BattleType.Elite });
						// Elites offer 2 common artifacts at difficulty 2 or higher and 3 below
						// that.
						s.rewardsQueue.Queue(new AArtifactOffering() { amount = s.GetDifficulty() >= 2 ? 2 : 3, limitPools = new() { ArtifactPool.Common } });
					}
					else if (mapFight.battleType == BattleType.Boss)
					{
						if (!isWin)
						{
							// The heal is worked out when queued, from the current hullMax: with
							// hullMax 20 and a gain of 5 it is 5 + (20 + 5) / 2 = 5 + 12 = 17,
							// using integer division.
							if (s.ship.hpGainFromBossKills != 0)
								s.rewardsQueue.Queue(new AShipUpgrades()
								{
									actions =
									{
										new AHullMax() { amount = s.ship.hpGainFromBossKills, targetPlayer = true },
										new AHeal() { healAmount = s.ship.hpGainFromBossKills + (s.ship.hullMax + s.ship.hpGainFromBossKills) / 2, targetPlayer = true }
									}
								});
							s.rewardsQueue.Queue(new ACardOffering() { amount = 3, battleType = BattleType.Boss });
							s.rewardsQueue.Queue(new AArtifactOffering() { amount = 3, limitPools = new() { ArtifactPool.Boss } });
						}
					}
					else
					{
						s.rewardsQueue.Queue(new ACardOffering() { amount = 3, battleType = BattleType.Normal });
					}
				}
			}


			// The finale outranks a run win: it clears rewards and temp cards and goes to the
			// credits.
			if (wasFinale)
			{
				s.storyVars.OnBeatFinale(s);
				s.rewardsQueue.Clear();
				s.RemoveAllTempCards();
				s.ChangeRoute(() => new Credits() { accessedFromMenu = false });
			}
			else if (isWin)
			{
				s.rewardsQueue.Clear();
				s.RemoveAllTempCards();
				s.ChangeRoute(() => s.MakeRunWinRoute());
			}
			else
			{
				// Any other win closes this route back to the previous one, where the queued
				// rewards are handled.
				g.CloseRoute(this, null);
			}
		}



	}

	// For debug purposes: leaves combat without giving any rewards.
	public void EndCombat_CHEAT(State s)
	{
		// Same card, crew and artifact cleanup as PlayerWon, but without stats, rewards or a route
		// change; the card discounts are left as they are and temp cards are removed at once.
		ReturnCardsToDeck(s);
		foreach (Card c in s.deck)
		{
			c.OnExitCombat(s, this);
		}

		foreach (Character ch in s.characters)
		{
			ch.shout = null;
		}

		s.storyVars.ResetAfterCombat();
		foreach (Artifact a in s.EnumerateAllArtifacts())
		{
			a.OnCombatEnd(s);
		}

		s.RemoveAllTempCards();
		s.ship.ResetAfterCombat();
	}

	/// <summary>
	/// Every effect is updated first and the finished ones are removed after the loop, since
	/// removing from a list during foreach throws.
	/// </summary>
	private void UpdateFx(G g)
	{
		foreach (FX item in fx)
		{
			item.Update(g);
		}
		this.fx.RemoveAll((f) => f.IsDone);
	}

	/// <summary>
	/// Objects in stuff are only updated here; just the outro list is pruned, once each object
	/// reports that its exit animation is done.
	/// </summary>
	private void UpdateDroneRowStuff(G g)
	{
		foreach (StuffBase s in stuff.Values)
		{
			s.Update(g);
		}

		foreach (StuffBase s in stuffOutro)
		{
			s.Update(g);
		}
		stuffOutro.RemoveAll((es) => es.GetIsDoneAnimatingAsExtraStuff());
	}


	#endregion

	#region Card Hand

	/// <summary>
	/// False until the first visible Update, which makes that frame's PositionCards instant.
	/// </summary>
	bool hasPositionedCards;

	// Responsible for the hand of cards: controls position and such.
	public void PositionCards(G g, bool instant = false)
	{
		foreach (Card c in g.state.deck)
		{
			c.UpdateAnimation(g, false, instant);
		}

		CardUtils.FanOut(hand, cardCenter, 60, MAX_HAND_WIDTH);
		foreach (Card c in hand)
		{
			c.UpdateAnimation(g, true, instant);
		}

		foreach (Card c in discard)
		{
			c.targetPos = discardPos;
			c.UpdateAnimation(g, false, instant);
		}

		foreach (Card c in exhausted)
		{
			c.UpdateAnimation(g, false, instant);
		}
	}

	#endregion

	#region Combat Logic
	private void DoEvade(G g, int dir)
	{
		// Holding shift in a debug build allows the move with no evade charges and spends none.
		bool debug = FeatureFlags.Debug && Input.shift;
		if (g.state.ship.Get(Status.evade) > 0 || debug)
		{
			if (!debug)
			{

				//Is there a trash anchor in hand? evades are blocked
				if (g.state.route is Combat combat && combat.hand.OfType<TrashAnchor>().Any())
				{
					Audio.Play(FSPRO.Event.Status_PowerDown);
					g.state.ship.shake += 1;
					return;
				}
			}

			// The evade charge is spent when the move is queued, not when AMove runs.
			Queue(new AMove() { dir = dir, targetPlayer = true, fromEvade = true });
			if (!debug)
			{
				g.state.ship.Add(Status.evade, -1);
			}
		}
	}

	/// <summary>
	/// Works like DoEvade but uses droneShift charges, and a TrashAnchor in hand doesn't block it.
	/// </summary>
	private void DoDroneShift(G g, int dir)
	{
		bool debug = FeatureFlags.Debug && Input.shift;
		if (g.state.ship.Get(Status.droneShift) > 0 || debug)
		{
			Queue(new ADroneMove() { dir = dir });
			if (!debug)
			{
				g.state.ship.Add(Status.droneShift, -1);
			}
		}
	}

	//Main entry point when a card is drawn from any card pile
	public void SendCardToHand(State s, Card card, int? position = null)
	{
		// OnHasCard runs before the size check, so it also fires for overflow cards, which get it
		// a second time in SendCardToDiscard.
		s.OnHasCard(card);
		if (hand.Count >= MAX_HAND_SIZE)
		{
			PulseFullHandWarning();
			// An overflow card goes straight to the discard pile and never gets OnDraw.
			SendCardToDiscard(s, card);
		}
		else
		{
			card.OnDraw(s, this);
			// Out-of-range positions append instead: position 3 with 2 cards in hand adds the card
			// at the end.
			if (position != null && position >= 0 && position <= hand.Count)
			{
				hand.Insert(position.Value, card);
			}
			else
			{
				hand.Add(card);
			}
		}
	}

	/// <summary>
	/// OnDiscard isn't called here; DiscardHand and TryPlayCard call it before sending the card.
	/// </summary>
	public void SendCardToDiscard(State s, Card card)
	{
		s.OnHasCard(card);
		discard.Add(card);
	}

	public void SendCardToExhaust(State s, Card card)
	{
		s.OnHasCard(card);
		exhausted.Add(card);
	}

	public void Queue(CardAction action)
	{
		cardActions.Add(action);
	}

	public void Queue(IEnumerable<CardAction> actions)
	{
		// A null sequence is ignored rather than added.
		if (actions == null) return;
		cardActions.AddRange(actions);
	}

	/// <summary>
	/// Later immediate calls go in front of earlier ones: TryPlayCard inserts APlayedCard and then
	/// ADelay, so ADelay runs first.
	/// </summary>
	public void QueueImmediate(CardAction a)
	{
		cardActions.Insert(0, a);
	}

	public void QueueImmediate(IEnumerable<CardAction> a)
	{
		if (a == null) return;
		cardActions.InsertRange(0, a);
	}

	/// <summary>
	/// Starts the next action whenever none is running. Actions whose timer is already zero or
	/// below after starting are cleared, so several of them can finish in one frame. The loop stops
	/// when an action is still running after its Update, when a sub-route opens, or when a ship is
	/// dead and the queue is empty.
	/// </summary>
	public void DrainCardActions(G g)
	{

		bool hasUsedActionsFromTheQueue = false;

		// Go through the list of actions and run the first one.
		while (routeOverride == null && (currentCardAction != null || cardActions.Count > 0))
		{
			State s = g.state;
			if (currentCardAction == null && cardActions.Count > 0)
			{
				hasUsedActionsFromTheQueue = true;
				// Dequeue takes the next action from the list; a disabled action is dropped
				// without starting.
				currentCardAction = cardActions.Dequeue();

				if (currentCardAction.disabled)
				{
					currentCardAction = null;
					continue;
				}

				if (currentCardAction.shardcost != null)
				{
					// A shard cost that can be paid is taken from the shard status and cleared
					// before the action starts, e.g. 3 shards and a cost of 2 leave 1.
					if (currentCardAction.shardcost.Value <= g.state.ship.Get(Status.shard))
					{
						g.state.ship.Set(Status.shard, g.state.ship.Get(Status.shard) - currentCardAction.shardcost.Value);
						currentCardAction.shardcost = null;
						BeginCardAction(g, currentCardAction);
					}
				}
				else
				{
					BeginCardAction(g, currentCardAction);
				}

			}

			// After the player's death every queued action is dropped; after the enemy's only
			// those with canRunAfterKill set to true stay.
			if (EitherShipIsDead(s))
			{
				if (s.ship.hull <= 0)
				{
					cardActions.Clear();
				}
				else
				{
					cardActions.RemoveAll((ca) => ca.canRunAfterKill != true);
				}
			}


			if (EitherShipIsDeadAndQueueDone(g.state))
			{
				currentCardAction = null;
				break;
			}
			// A null current action leaves the comparison false, so nothing is cleared.
			if (currentCardAction?.timer <= 0) currentCardAction = null;

			if (currentCardAction != null)
			{
				currentCardAction.Update(g, s, this);
				break;
			}
		}


		// Once a death is final, missiles are always removed and other midrow objects only when
		// the enemy AI has the cooler explosion.
		if (EitherShipIsDeadAndQueueDone(g.state))
		{
			RemoveDronesOnDeath();
		}

		// An action without a timer could otherwise keep waiting forever once it is the last one left,
		// and the player would not be able to play any card.
		if (cardActions.Count == 0)
		{
			if (currentCardAction?.CanSkipTimerIfLastEvent() == true)
            {
				currentCardAction = null;
            }
		}

		// Artifact hook here.
		if (hasUsedActionsFromTheQueue && currentCardAction == null && cardActions.Count == 0 && !EitherShipIsDead(g.state))
		{
			foreach (Artifact a in g.state.EnumerateAllArtifacts())
			{
				a.OnQueueEmptyDuringPlayerTurn(g.state, this);
			}
		}

		// Battle chatter is chosen at the same moment, unless the tutorial is blocking input.
		if (currentCardAction == null && cardActions.Count == 0 && hasUsedActionsFromTheQueue && !EitherShipIsDead(g.state) && !g.tutorial.IsBlockingInput())
		{
			Narrative.PickWhenActionsAreDone(g, this);
		}
	}

	private void BeginCardAction(G g, CardAction a)
	{

		// In debug builds, except on the NX platform, a deep copy of each action is logged so
		// later changes to the action don't alter the log.
		if (FeatureFlags.Debug && !FeatureFlags.NX)
		{
			actionLog.Add(Mutil.DeepCopy(a));
		}

		if (a.whoDidThis != null) g.state.storyVars.whoDidThat = a.whoDidThis;

		// A returned route becomes routeOverride, and the drain loop's while condition then stops
		// at its next check.
		Route route = a.BeginOrRouteHelper(g, g.state, this);
		if (route != null)
		{
			routeOverride = route;
		}



		// Artifact pulse hook:
		if (a.artifactPulse != null)
		{
			foreach (Artifact artifact in g.state.EnumerateAllArtifacts())
			{
				// Every artifact whose Key matches artifactPulse is pulsed, so a match on several
				// artifacts pulses each of them.
				if (artifact.Key() == a.artifactPulse) artifact.Pulse();
			}
		}

		if (a.dialogueSelector != null)
        {
			Narrative.SpeakBecauseOfAction(g, this, a.dialogueSelector);
		}


		// Status pulse hook:
		if (a.statusPulse != null)
		{
			g.state.ship.PulseStatus(a.statusPulse.Value);
		}
	}

	public bool EitherShipIsDead(State s)
	{
		// Hull is compared with zero, so a ship with exactly 0 hull counts as dead.
		return s.ship.hull <= 0 || !(otherShip.hull > 0);
	}

	// This function exists so the final card effects can finalize before ending combat.
	private bool EitherShipIsDeadAndQueueDone(State s)
	{
		return EitherShipIsDead(s) && cardActions.Count == 0;
	}

	private void RemoveDronesOnDeath()
	{
		// Iterates over a copy made by ToList, because removing from the dictionary while
		// enumerating it throws.
		foreach (var drone in stuff.ToList())
		{
			if (!(drone.Value is Missile))
			{
				if (!(otherShip.ai?.HasCoolerExplosion() ?? false)) continue;
			}

			stuff.Remove(drone.Key);
		}
	}

	public void DiscardHand(State s, bool ignoreRetain = false, int? count = null, bool silent = false)
	{
		// With ignoreRetain false every card qualifies; with it true, retained cards stay in hand.
		// Reverse makes the last card go first, so the stagger moves right to left.
		var toDiscard = hand.Where((card) => !ignoreRetain || !card.GetDataWithOverrides(s).retain).Reverse().ToList();
		if (count != null)
		{
			// With count set, a random subset of that size is taken using the shuffle RNG; a count
			// larger than the list takes all of it.
			toDiscard = toDiscard.Shuffle(s.rngShuffle).Take(count.Value).ToList();
		}
		int i = 0;
		foreach (Card c in toDiscard)
		{
			this.hand.Remove(c);
			// Each card waits 0.05 seconds longer than the one before it: the third card waits
			// 0.1.
			c.waitBeforeMoving = (i++) * 0.05;
			c.flipped = false;
			c.OnDiscard(s, this);
			SendCardToDiscard(s, c);
		}
		// One handling sound covers the whole batch, and none plays when nothing was discarded or
		// silent is set.
		if (toDiscard.Count > 0 && !silent) Audio.Play(Event.CardHandling);
	}

	public void ReturnCardsToDeck(State state)
	{
		foreach (Card c in exhausted)
		{
			state.SendCardToDeck(c);
		}
		foreach (Card c in discard)
		{
			state.SendCardToDeck(c);
		}
		foreach (Card c in hand)
		{
			state.SendCardToDeck(c);
		}

		// Temporary overrides and the flipped state are cleared on every deck card, while
		// overrides marked permanent stay.
		foreach (Card c in state.deck)
		{
			c.flipped = false;
			if (!c.retainOverrideIsPermanent) c.retainOverride = null;
			if (!c.exhaustOverrideIsPermanent) c.exhaustOverride = null;
			if (!c.recycleOverrideIsPermanent) c.recycleOverride = null;
			if (!c.unplayableOverrideIsPermanent) c.unplayableOverride = null;
			if (!c.buoyantOverrideIsPermanent) c.buoyantOverride = null;
		}
	}




	/// <summary>
	/// Reading the draw statuses also zeroes them, so calling this twice in a turn loses the bonus.
	/// Example: baseDraw 5, drawNextTurn 2 and drawLessNextTurn 10 give -3, clamped to 0.
	/// </summary>
	public int GetDrawCount(State s)
	{
		int handSize = s.ship.baseDraw;
		if (s.ship.Get(Status.drawNextTurn) > 0)
		{
			handSize += s.ship.Get(Status.drawNextTurn);
			s.ship.Set(Status.drawNextTurn, 0);
		}

		if (s.ship.Get(Status.drawLessNextTurn) > 0)
		{
			handSize -= s.ship.Get(Status.drawLessNextTurn);
			s.ship.Set(Status.drawLessNextTurn, 0);
		}


		handSize = handSize > 0 ? handSize : 0;
		return handSize;
	}

	/// <summary>
	/// Consumes the energy statuses the same way. Example: baseEnergy 3 with energyLessNextTurn 1
	/// and a bad binary star gives 3 - 1 - 1 = 1; the result is never below 0.
	/// </summary>
	public int GetTurnEnergy(State s)
    {
		int energy = s.ship.baseEnergy;
		if (s.ship.Get(Status.energyNextTurn) > 0)
		{
			energy += s.ship.Get(Status.energyNextTurn);
			s.ship.Set(Status.energyNextTurn, 0);
		}

		if (s.ship.Get(Status.energyLessNextTurn) > 0)
		{
			energy -= s.ship.Get(Status.energyLessNextTurn);
			s.ship.Set(Status.energyLessNextTurn, 0);
		}


		if (modifier is MBinaryStar b)
		{
			energy += b.isGood ? 1 : -1;
		}

		energy = energy > 0 ? energy : 0;
		return energy;
    }

	public Card DrawCardIdx(State s, int drawIdx, CardDestination from = CardDestination.Deck)
	{
		// The pile is chosen only when the state's current route is a Combat, and the piles of
		// that route are used; otherwise it always draws from the deck.
		List<Card> list = s.deck;
		if (s.route is Combat comb)
		{
			switch (from)
			{
			case CardDestination.Deck:
				list = s.deck;
				break;
			case CardDestination.Hand:
				list = comb.hand;
				break;
			case CardDestination.Discard:
				list = comb.discard;
				break;
			case CardDestination.Exhaust:
				list = comb.exhausted;
				break;
			}
		}

		// An index outside the chosen list throws ArgumentOutOfRangeException before anything is
		// moved.
		Card c = list[drawIdx];
		list.RemoveAt(drawIdx);
		SendCardToHand(s, c);
		// The start position is set after SendCardToHand so the card animates from its source pile
		// toward the hand or discard.
		switch (from)
		{
		case CardDestination.Deck:
			c.pos = deckPos + new Vec(2, 0);
			break;
		case CardDestination.Hand:
			c.pos = deckPos + new Vec(2, 0);
			break;
		case CardDestination.Discard:
			c.pos = discardPos;
			break;
		case CardDestination.Exhaust:
			c.pos = exhaustPos;
			break;
		}
		return c;
	}

	public bool TryPlayCard(State s, Card card, bool playNoMatterWhatForFree = false, bool exhaustNoMatterWhat = false)
	{
		//Card is not in Hand
		if (!hand.Contains(card)) return false;

		// Can't move, doesn't move
		if (!PlayerCanAct(s) && !playNoMatterWhatForFree) return false;

		// Logged only when the state has a save slot; the upgrade is appended only when it is
		// non-zero.
		if(s.slot is not null) Log.Line($"Playing card: {card.Key()} {(card.upgrade != 0 ? (object)card.upgrade : "")}");

		CardData d = card.GetDataWithOverrides(s);
		// Exhausting wins over infinite: an infinite card that exhausts leaves the hand like any
		// other card.
		bool reallyExhaust = d.exhaust || exhaustNoMatterWhat;
		bool reallyInfinite = d.infinite && !reallyExhaust;

		if (FeatureFlags.Debug && Input.shift)
		{
			playNoMatterWhatForFree = true;
		}
		int costIfPlayed = playNoMatterWhatForFree ? 0 : card.GetCurrentCost(s);
		// Recorded before the affordability check, so even a refused play updates it.
		s.storyVars.costOfCardJustPlayed = costIfPlayed;



		if (d.unplayable && !playNoMatterWhatForFree)
		{
			card.shakeNoAnim = 1;
			Audio.Play(FSPRO.Event.ZeroEnergy);
			return false;
		}
		// A free play costs 0 and always passes, even at zero energy.
		if (costIfPlayed <= energy)
		{
			card.discount = 0;
			CardMeta meta = card.GetMeta();
			energy -= costIfPlayed;
			cardsPlayedThisTurn++;
			s.storyVars.cardsPlayedThisTurn++;
			var cas = card.GetActionsOverridden(s, this);
			// Each action is tagged with the card's deck, which BeginCardAction writes into the
			// story variable for who did it.
			foreach (var ca in cas)
			{
				ca.whoDidThis = meta.deck;
			}

			// An extra handling sound plays when the card has no actions, exhausts or is
			// single-use.
			bool noAction = cas.Count() == 0;
			if (noAction || reallyExhaust || d.singleUse)
			{
				Audio.Play(FSPRO.Event.CardHandling);
			}

			//Paranoid
			if (s.ship.Get(Status.paranoia) > 0)
			{
				s.ship.Set(Status.paranoia, s.ship.Get(Status.paranoia) - 1);
			}


			// When the card's character is missing, its actions aren't queued; instead one point
			// of the matching missing status is removed.
			if (s.CharacterIsMissing(meta.deck))
			{
				SaveThemFromTheVoid(s, meta.deck);
			}
            else
            {
				Queue(cas);
			}


			// Index and hand size are taken before the card leaves the hand; artifacts and the
			// autopilot rule below use them.
			int cardIdx = hand.FindIndex((Card c) => c.uuid == card.uuid);
			int handCount = hand.Count();
			if (!reallyInfinite)
			{
				hand.Remove(card);
			}
			else
			{
				card.flipAnim = 1;
			}
			foreach (Artifact a in s.EnumerateAllArtifacts())
			{
				a.OnPlayerPlayCard(costIfPlayed, meta.deck, card, s, this, cardIdx, handCount);
			}
			
			// Autopilot moves the ship when the leftmost or rightmost card is played; with hand
			// size 4, index 3 and autopilot 1 it queues AMove with dir 1. A one-card hand never
			// moves.
			if(handCount>1 && s.GetAutopilotAmt()>0)
            {
				if(cardIdx == 0)
                {
					Queue(new AMove() { dir = -1* s.GetAutopilotAmt() , targetPlayer = true });
				}
				if(cardIdx == handCount-1)
				{
					Queue(new AMove() { dir = s.GetAutopilotAmt() , targetPlayer = true });
				}
            }

			//Events that should happen before deciding what to do with the card
			card.AfterWasPlayed(s, this);

			// APlayedCard goes to the front of the queue, ahead of the card's own actions queued
			// above.
			QueueImmediate(new APlayedCard());
			// Cards only go into discard after they have been played
			if (d.singleUse)
			{
				card.ExhaustFX();
				QueueImmediate(new ADelay());
			}
			else
			{
				// OnDiscard runs for every other outcome, including exhaust and recycle.
				card.OnDiscard(s, this);
				if (reallyExhaust)
				{
					card.ExhaustFX();
					SendCardToExhaust(s, card);
					QueueImmediate(new ADelay());
				}
				else if (d.recycle && !reallyInfinite)
				{
					// Recycled cards go back into the draw pile instead of the discard pile.
					s.SendCardToDeck(card, false);
				}
				else if (!reallyInfinite)
				{
					SendCardToDiscard(s, card);
				}
			}
			
			// The remaining hand cards learn the index the played card had.
			foreach (Card otherC in hand)
			{
				otherC.OnOtherCardPlayedWhileThisWasInHand(s, this, cardIdx);
			}

			return true;
		}
		// Could not afford it
		card.shakeNoAnim = 1;
		pulseEnergyBad = 0.5;
		Audio.Play(FSPRO.Event.ZeroEnergy);
		return false;
	}

	void SaveThemFromTheVoid(State s, Deck d)
    {
		// A deck without an entry in the missing-status map queues nothing.
		if(StatusMeta.deckToMissingStatus.TryGetValue(d, out Status st))
        {
			QueueImmediate(new AStatus() { targetPlayer = true, status = st, statusAmount = -1 });
		}
	}

	/// <summary>
	/// Each draw stops at a full hand; an empty draw pile is refilled from the discard pile and
	/// reshuffled, and drawing ends if it is still empty. Artifacts hear how many cards were
	/// actually drawn, even when that is 0.
	/// </summary>
	public void DrawCards(State s, int count)
	{
		bool playedSound = false;
		int drawnActually = 0;

		for (int i = 0; i < count; i++)
		{

			if (hand.Count >= MAX_HAND_SIZE)
			{
				PulseFullHandWarning();
				break;
			}
			if (s.deck.Count == 0)
			{
				//If draw pile is empty
				foreach (Card c2 in discard)
				{
					s.SendCardToDeck(c2, true);
				}
				discard.Clear();
				s.ShuffleDeck(true);

				if (s.deck.Count() == 0)
				{
					//if nothing in discard
					break;
				}
			}

			if (!playedSound)
			{
				Audio.Play(FSPRO.Event.CardHandling);
				playedSound = true;
			}

			// Cards come from the end of the deck list, staggered by 0.09 seconds each: the fourth
			// card waits 0.27.
			DrawCardIdx(s, s.deck.Count - 1).waitBeforeMoving = (double)i * 0.09;
			drawnActually++;
		}
		foreach (Artifact a in s.EnumerateAllArtifacts())
        {
			a.OnDrawCard(s, this, drawnActually);
		}
	}

	public void PulseFullHandWarning()
	{
		Audio.Play(FSPRO.Event.ZeroEnergy);
		fullHandWarning = 1.5;
	}

	public void DestroyDroneAt(State s, int x, bool playerDidIt)
	{
		// Nothing happens when no object sits at that column.
		if (stuff.TryGetValue(x, out var d))
		{

			Audio.Play(FSPRO.Event.Hits_DroneCollision);

			d.DoDestroyedEffect(s, this);
			if (playerDidIt)
			{
				foreach (Artifact a in s.EnumerateAllArtifacts())
				{
					a.OnPlayerDestroyDrone(s, this);
				}
			}

			// The object's on-destroy actions go to the front of the queue, so they run before
			// anything already queued.
			QueueImmediate(d.GetActionsOnDestroyed(s, this, d.targetPlayer, d.x));

			this.stuff.Remove(d.x);
		}
	}

	#endregion

	#region Drawing

	public void ResetHilights()
	{
		// Counting down instead of clearing keeps a hover flag alive through the next frame after
		// hovering stops.
		if (isHoveringEndTurn > 0) isHoveringEndTurn--;
		if (isHoveringMove > 0) isHoveringMove--;
		if (isHoveringDroneMove > 0) isHoveringDroneMove--;

		hilightedCards.Clear();
		foreach (StuffBase s in stuff.Values)
		{
			if (s.hilight > 0) s.hilight--;
		}
	}

	/// <summary>
	/// Player death forces the death music; otherwise the enemy AI may supply a full music state,
	/// and if not the song comes from the AI or the map, with the combat layer on while the enemy
	/// still has hull.
	/// </summary>
	public override MusicState? GetMusic(G g)
	{
        if (g.state.ship.hull <= 0)
		{
			return Music.death;
		}

		bool hasEnemyShip = otherShip.hull > 0;
		MusicState? overrideMus = otherShip.ai?.GetMusicState(g.state);
		if (overrideMus is not null) return overrideMus;

		return new MusicState
		{
			scene = otherShip.ai?.GetSong(g.state) ?? g.state.map.GetSong(g.state),
			sceneLayer = hasEnemyShip ? SceneLayer.ship_rough : SceneLayer.ship_undamaged,
			combat = hasEnemyShip ? 1 : 0
		};
	}

	public override bool TryCloseSubRoute(G g, Route r, object arg)
	{
		// Closing this combat's own sub-route also clears gamepad focus; any other route is passed
		// down to the open sub-route.
		if (routeOverride == r)
		{
            routeOverride = null;
			Input.currentGpKey = null;
            return true;
        }
        else
            return routeOverride?.TryCloseSubRoute(g, r, arg) == true;
	}

	#endregion

	public override bool GetShowCursor()
	{
		// The cursor hides during a dead enemy's cooler explosion or while a CobaltAltDeath action
		// runs.
		if (otherShip.hull <= 0)
		{
			if (otherShip.ai?.HasCoolerExplosion() ?? false) return false;
		}

		if (currentCardAction is CobaltAltDeath) return false;
		return true;
	}

	public override void DrawBG(G g)
	{
		if (IsVisible() || routeOverride is Dialogue)
		{
			double space_y = g.state.map.age;
			int space_x = g.settings.reduceMotion ? 0 : 48;
			// For the first 0.25 seconds a warp background replaces the normal one.
			if (introTimer < WARP_IN_DURATION)
			{
                new BGWarp().Render(g, space_y, default);
				return;
			}

			// The background scrolls 16 pixels per camera column horizontally and with map age
			// vertically, at speed 48, or not at all with reduceMotion.
			bg.Render(g, space_y, new Vec(-camX * 16, (space_y * space_x)));
		}
	}

	public override void RenderBehindCockpit(G g)
	{
		// During dialogue the enemy intent lines and ship UIs are hidden.
		bool hideEnemy = routeOverride is Dialogue;

		hoveringDeck = null;


		g.Push(rect: marginRect, isFullGameUi: routeOverride != null);



		if (g.state.ship.hull <= 0)
		{
			// Three sines of different speeds give an uneven flicker between -1.5 and 1.5; only
			// positive values darken the screen, with that value as alpha.
			double deathShake = Math.Sin(g.state.time * 10) * 0.5 + Math.Sin(g.state.time * 17) * 0.5 + Math.Sin(g.state.time * 37) * 0.5;
			if (deathShake > 0) Draw.Rect(-100, -100, 600, 600, Colors.black.fadeAlpha(deathShake));
		}



		// Render ships
		RenderShipsUnder(g);

		if (introTimer > 1 && !hideEnemy)
		{
			RenderHintsUnderlay(g);
		}

		RenderShipsOver(g);

		// Render drones and missiles
		if (introTimer > WARP_IN_DURATION)
		{
			RenderDrones(g);
		}

		if (introTimer > WARP_IN_DURATION)
		{
			RenderDroneShields(g);
		}

		RenderWalls(g);

		// Render FX
		Box arenaBox = g.Push(rect: new Rect() + GetCamOffset() + arenaPos);
		foreach (FX item in fx)
		{
			item.Render(g, arenaBox.rect.xy);
		}

		PFX.RenderCombatParticles(g.dt, arenaBox.rect.xy);

		g.Pop();

		// Holding F3 hides the ship UIs and the shield overlay.
		if (!Input.GetKeyHeld(Keys.F3))
		{
			if (introTimer > SHIP_UI_DELAY && !hideEnemy)
			{
				RenderShipUIs(g);
			}

			if (g.state.ship.shieldOverlayPulse > 0)
			{
				Draw.Sprite(Spr.cockpit_shield_overlay, -25, -25, blend: BlendMode.Screen, color: Colors.white.gain((g.state.ship.shieldOverlayPulse / 1) * 0.25));
			}
		}

		g.Pop();

		// Background parts meant to cover the ships are drawn after the cockpit box is popped.
		if (introTimer >= WARP_IN_DURATION)
		{
			double space_y = g.state.map.age;
			int space_x = g.settings.reduceMotion ? 0 : 48;
			bg.RenderOverShips(g, space_y, new Vec(-camX * 16, (space_y * space_x)));
		}
	}

	private bool IsVisible()
	{
		return routeOverride == null || eyeballPeek;
	}

	public override void Render(G g)
	{
		if (IsVisible())
		{
			// The root box takes onInputPhase, which lets OnInputPhase see the combat_root key for
			// gamepad shortcuts.
			g.Push(UK.combat_root, new Rect(marginRect.x, marginRect.y, 0, 0), onInputPhase: this, isFullGameUi: routeOverride != null);

			RenderEnergy(g);
			RenderEndTurn(g);

			RenderTooltipReminder(g);
			RenderDeck(g);
			RenderDiscard(g);
			RenderExhaust(g);
			RenderCards(g);
			RenderFullHandWarning(g);
			RenderMoveButtons(g);
			RenderDroneShiftButtons(g);

			Character.RenderComputer(g, new Vec(52+g.cornerMenu.GetExtraOffset(), -28), true);
			Character.RenderCharacters(g, new Vec(0, 9), false, introTimer, true, otherShip.ai is FinaleFrienemy);

			bool renderEnemyCharacter = true;
			if (otherShip.ai is FinaleFrienemy ff && ff.hideEnemy)
            {
				renderEnemyCharacter = false;
			}


			if (renderEnemyCharacter)
			{
				Character.RenderEnemyCharacter(g, this, false, introTimer);
			}


			RenderEnvHazard(g);
			PFX.RenderScreenSpace(g.dt);

			g.Pop();
		}

		// A sub-route is drawn over the combat unless peeking is on.
		if (routeOverride != null && !eyeballPeek)
		{
			routeOverride.Render(g);
		}

		// The eyeball toggle only shows for sub-routes that can be peeked; the empty listener box
		// exists so OnInputPhase gets a call for the Y button.
		if (routeOverride?.CanBePeeked() == true)
		{
			if (routeOverride!=null ||eyeballPeek)
            {
				double anim = Math.Sin(g.time * 5);
				if (eyeballPeek)
                {
					Draw.Sprite(Spr.buttons_eyeball_peek_overlay, 480, 0, false, false, 0, null, new Vec(1, 0), null, null, new Color(0, 0.5, 1, 1).fadeAlpha(0.5 + anim * 0.05));
				}
					
				Draw.Sprite(Spr.buttons_eyeball_underlay, 480, 0, false, false, 0, null, new Vec(1, 0), null, null, eyeballPeek ? new Color(0xFFFFB751) : new Color(0xFF5199FF));
				
				if (eyeballPeek)
					Glow.Draw(new Vec(451, 29), 50, new Color(0xFFFF9944).gain(0.25 + anim * 0.1));
				SharedArt.ButtonSprite(g, new Rect(442, 20, 17, 18), UK.eyeball, eyeballPeek ? Spr.buttons_eyeball_peek : Spr.buttons_eyeball, eyeballPeek ? Spr.buttons_eyeball_peek_on : Spr.buttons_eyeball_on, null, null, false, false, false, this, false, false, Input.GetGpHeld(Btn.Y));
				if (Input.gamepadIsActiveInput)
					Draw.Sprite(PlatformIcons.GetPlatformIcon(Btn.Y), 451, 29, color: PlatformIcons.GetPlatform() == Platform.NX ? (Color?)Colors.textMain : null);
				g.Push(UK.eyeball_gamepad_listener, onInputPhase: this);
				g.Pop();
			}
		}
	}

	public void RenderCards(G g)
	{
		// Mirrors the autopilot rule in TryPlayCard so the card preview shows the move it would
		// cause.
		int? GetCardAutopilot(State s, Card card, List<Card> hand) 
		{
			if (hand.Count() > 1)
			{
				if (hand[0] == card || hand[hand.Count - 1] == card)
				{
					int autopilotAmount = s.GetAutopilotAmt();
					if (autopilotAmount > 0)
					{
						return autopilotAmount * (hand[0] == card ? -1 : 1);

					}
				}
			}
			return null;
		}
		
		State s = g.state;
		g.Push(UK.handOfCards, new Rect() + cardCenter);
		g.Pop();

		// Clear list
		_backCards.Clear();
		_frontCards.Clear();

		foreach (Card c in hand)
		{
			(c.isForeground ? _frontCards : _backCards).Add(c);
		}

		// Two passes draw background cards first and foreground cards second, so the foreground
		// ones end up on top.
		for (int i = 0; i < 2; i++)
			foreach (Card c in i == 0 ? _backCards : _frontCards)
			{
				c.Render(
                    g,
                    null,
                    null,
                    false,
                    false,
                    false,
                    (isHoveringEndTurn != 0 && c.GetCurrentCost(g.state) <= energy && !c.GetDataWithOverrides(g.state).unplayable) || (Input.gamepadIsActiveInput && c.isForeground),
                    false,
                    hand[0] == c,
                    null,
                    this,
                    Input.gamepadIsActiveInput ? null : this,
                    this,
                    hand.Count >= HANDSIZE_UI_TWEAK_THRESHOLD && hand.IndexOf(c) < hand.Count - 1 ? 50 : null,
                    hand[0] == c ? (UIKey)UK.combat_deck : null,
                    hand[hand.Count - 1] == c ? (UIKey)UK.combat_exhaust : null,
                    null,
                    null,
                    GetCardAutopilot(s, c, hand)
                );
			}
		foreach (Card c in discard)
		{
			// Discard and deck cards are only drawn while still flying, meaning more than 1 pixel
			// from their target or still waiting to move.
			if ((c.pos - c.targetPos).len() > 1 || c.waitBeforeMoving > 0)
            {
				c.Render(g);
            }
		}

		foreach (Card c in s.deck)
		{
			if ((c.pos - c.targetPos).len() > 1 || c.waitBeforeMoving > 0)
            {
				c.Render(g);
			}
		}
	}

	/// <summary>
	/// Hidden off the player's turn, after either ship dies, without evade charges, or with a
	/// TrashAnchor in hand: the same cases in which DoEvade does nothing.
	/// </summary>
	public void RenderMoveButtons(G g)
	{
		int movebuttonpos = 72;

        // Severe kludge to make the move buttons appear further away because they are just bigger....
        if (g.state.ship.chassisUnder == "chassis_cobalt_alt") movebuttonpos = 96;

        // Skip calculating the rest if we are not in the midst of the turn
        if (!isPlayerTurn) return;

		// Skip if either player is dead
		if(g.state.ship.hull <= 0) return;
		if (otherShip.hull <= 0) return;

		// Show evade/move buttons only while evade is available
		if (g.state.ship.Get(Status.evade) <= 0) return;

        Combat combat = g.state.route as Combat;
        if (combat != null)
        {
            foreach (Card c in combat.hand)
            {
                if (c is TrashAnchor)
                {
                    // A trash anchor is in the hand -> cannot evade
                    return;
				}
			}
		}

		{
			SharedArt.ButtonResult buttonResult = SharedArt.ButtonSprite(g, new Rect(cardCenter.x - movebuttonpos - 24, 106, 24, 33), UK.btn_move_left, Spr.buttons_move_leftright, Spr.buttons_move_leftright_on, null, null, false, true, false, this, false, false, !eyeballPeek && Input.GetGpHeld(Btn.TriggerL));
			if (buttonResult.isHover)
			{
				isHoveringMove = 2;
			}
			Spr? platformIcon = PlatformIcons.GetPlatformIcon( Btn.TriggerL);

			double x = buttonResult.v.x + 21.0;
			double num = buttonResult.v.y + 12.0;
			int num2;
			// The trigger icon moves down 1 pixel while the button is hovered or its trigger is
			// held, unless peeking.
			if (!buttonResult.isHover && (eyeballPeek || !Input.GetGpHeld(Btn.TriggerL)))
			{
				num2 = 0;
			}
			else
			{
				num2 = 1;
			}
			double y = num + (double)num2;
			bool xFlip = false;
			bool yFlip = false;
			double extraRot = 0.0;
			Draw.Sprite(platformIcon, x, y, xFlip, yFlip, extraRot, null, new Vec(1.0, 0.0), null, null,  Colors.buttonBoxNormal.fadeAlpha(0.7));
		}

		{
            SharedArt.ButtonResult buttonResult2 = SharedArt.ButtonSprite(g, new Rect(cardCenter.x + (double)movebuttonpos + 1.0, 106.0, 24.0, 33.0), UK.btn_move_right, Spr.buttons_move_leftright, Spr.buttons_move_leftright_on, null, null, false, false, false, this, false, false, !eyeballPeek && Input.GetGpHeld(Btn.TriggerR));
			if (buttonResult2.isHover)
			{
				isHoveringMove = 2;
			}
			Spr? platformIcon2 = PlatformIcons.GetPlatformIcon( Btn.TriggerR);
            
			double x2 = buttonResult2.v.x + 3.0;
			double num3 = buttonResult2.v.y + 12.0;
			int num4;
			if (!buttonResult2.isHover && (eyeballPeek || !Input.GetGpHeld(Btn.TriggerR)))
			{
				num4 = 0;
			}
			else
			{
				num4 = 1;
			}
            double y2 = num3 + (double)num4;
			bool xFlip2 = false;
			bool yFlip2 = false;
			double extraRot2 = 0.0;
			Draw.Sprite(platformIcon2, x2, y2, xFlip2, yFlip2, extraRot2, null, new Vec(0.0, 0.0), null, null, Colors.buttonBoxNormal.fadeAlpha(0.7));
		}
	}

	// Same as the move buttons, but for shifting drones.
	public void RenderDroneShiftButtons(G g)
	{

		// Skip if not your turn to act
		if (!isPlayerTurn) return;

		// Skip if either player is dead
		if (g.state.ship.hull <= 0) return;
		if (otherShip.hull <= 0) return;

		if (g.state.ship.Get(Status.droneShift) <= 0)
			return;

		if (g.state.route is Combat combat && combat.stuff.Count == 0)
			return;

		int movebuttonpos = 72;
		{
			SharedArt.ButtonResult buttonResult = SharedArt.ButtonSprite(g, new Rect((cardCenter.x - movebuttonpos) - 22.0, 58.0, 22, 21),
					UK.btn_moveDrones_left, PlatformIcons.GetPlatform() == Platform.Xbox || PlatformIcons.GetPlatform() == Platform.PS ? Spr.buttons_moveDrone_big : Spr.buttons_moveDrone, PlatformIcons.GetPlatform() == Platform.Xbox || PlatformIcons.GetPlatform() == Platform.PS ? Spr.buttons_moveDrone_big_on : Spr.buttons_moveDrone_on, null, null, false, true, false, this, false, false, !eyeballPeek && Input.GetGpHeld(Btn.BumperL));
			if (buttonResult.isHover)
			{
				isHoveringDroneMove = 2;
			}
			Spr? platformIcon = PlatformIcons.GetPlatformIcon(Btn.BumperL);

			double x = buttonResult.v.x + 19.0;
			double num = buttonResult.v.y + 6.0;
			int num2;
			if (!buttonResult.isHover && (eyeballPeek || !Input.GetGpHeld(Btn.BumperL)))
			{
				num2 = 0;
			}
			else
			{
				num2 = 1;
			}
			double y = num + (double)num2;
			bool xFlip = false;
			bool yFlip = false;
			double extraRot = 0.0;
			Draw.Sprite(platformIcon, x, y, xFlip, yFlip, extraRot, null, new Vec(1.0, 0.0), null, null, Colors.moveDroneButtons.fadeAlpha(0.5));
		}



			SharedArt.ButtonResult buttonResult2 = SharedArt.ButtonSprite(g, new Rect((cardCenter.x + movebuttonpos) + 1.0, 58.0, 18, 21),
					UK.btn_moveDrones_right, PlatformIcons.GetPlatform() == Platform.Xbox || PlatformIcons.GetPlatform() == Platform.PS ? Spr.buttons_moveDrone_big : Spr.buttons_moveDrone, PlatformIcons.GetPlatform() == Platform.Xbox || PlatformIcons.GetPlatform() == Platform.PS ? Spr.buttons_moveDrone_big_on : Spr.buttons_moveDrone_on, null, null, false, false, false, this, false, false, !eyeballPeek && Input.GetGpHeld(Btn.BumperR));
			if (buttonResult2.isHover)
			{
				isHoveringDroneMove = 2;
			}
			Spr? platformIcon2 = PlatformIcons.GetPlatformIcon(Btn.BumperR);

			double x2 = buttonResult2.v.x + 3.0;
			double num3 = buttonResult2.v.y + 6.0;
			int num4;
			if (!buttonResult2.isHover && (eyeballPeek || !Input.GetGpHeld(Btn.BumperR)))
			{
				num4 = 0;
			}
			else
			{
				num4 = 1;
			}
			double y2 = num3 + (double)num4;
			bool xFlip2 = false;
			bool yFlip2 = false;
			double extraRot2 = 0.0;
			Draw.Sprite(platformIcon2, x2, y2, xFlip2, yFlip2, extraRot2, null, new Vec(0.0, 0.0), null, null, Colors.moveDroneButtons.fadeAlpha(0.5));

	}

	/// <summary>
	/// 16 pixels per column, at a fixed row for each side: column 7 of the player gives (112, 112).
	/// </summary>
	public static Vec GetShipOriginArenaPixels(double x, bool isPlayer)
	{
		return new Vec(x * 16, isPlayer ? 112 : 20).round();
	}

	/// <summary>
	/// camX 9.5 gives -152 + 162 = 10, so the camera column sits 162 pixels into the arena.
	/// </summary>
	public Vec GetCamOffset()
	{
		return new Vec((-camX * 16) + 162, 0).round();
	}

	public void RenderWalls(G g)
	{
		bool showTooltips = introTimer > 1;

		g.Push(rect: new Rect() + arenaPos + GetCamOffset());
		//Env walls
		if (leftWall != null)
		{
			// The left wall box sits one column left of leftWall, the right one at rightWall, so
			// both border the playable columns.
			Box box1 = g.Push(UK.wall_left, new Rect(0d, 40d, 16d, 50d) + new Vec(16 * leftWall.Value - 16, 22));
			Vec wallVec = box1.rect.xy;
			if (showTooltips && box1.IsHover()) g.tooltips.Add(wallVec + new Vec(17, 0), new TTGlossary(wallDamage > 0 ? "env.wallHurt" : "env.wall", wallDamage ?? 0));
			// Unless the background draws its own walls, a 1000-pixel black fill covers everything
			// beyond each wall.
			if(!bg.GetDrawsOwnWalls()) Draw.Rect(wallVec.x - 1000 + 16, -1000, 1000, 2000, Colors.black);

			if (showTooltips) Draw.Sprite(wallDamage > 0 ? Spr.icons_wallHurt : Spr.icons_wall, wallVec.x - 2, wallVec.y + 17, color: box1.IsHover() ? null : (Color?)new Color(1, 1, 1, 0.3));
			g.Pop();
		}

		if (rightWall != null)
		{
			Box box2 = g.Push(UK.wall_right, new Rect(0d, 40d, 16d, 50d) + new Vec(16 * rightWall.Value, 22));
			Vec wallVec = box2.rect.xy;
			if (showTooltips && box2.IsHover()) g.tooltips.Add(wallVec + new Vec(17, 0), new TTGlossary(wallDamage > 0 ? "env.wallHurt" : "env.wall", wallDamage ?? 0));
			if (!bg.GetDrawsOwnWalls()) Draw.Rect(wallVec.x - 1, -1000, 1000, 2000, Colors.black);
			if (showTooltips) Draw.Sprite(wallDamage > 0 ? Spr.icons_wallHurt : Spr.icons_wall, wallVec.x, wallVec.y + 17, color: box2.IsHover() ? null : (Color?)new Color(1, 1, 1, 0.3));
			g.Pop();
		}

		g.Pop();
	}

	public void RenderShipsUnder(G g)
	{
		Vec vec = g.Push(rect: new Rect() + arenaPos ).rect.xy;
		g.state.ship.DrawShipUnder(g, vec + GetCamOffset(), g.state.ship.GetWorldPos(g.state, this));
		otherShip.DrawShipUnder(g, vec + GetCamOffset(), otherShip.GetWorldPos(g.state, this));
		g.Pop();
	}

	public void RenderShipsOver(G g)
	{
		Vec vec = g.Push(rect: new Rect() + arenaPos + GetCamOffset()).rect.xy;
		g.state.ship.DrawShipOver(g, vec, g.state.ship.GetWorldPos(g.state, this));
		otherShip.DrawShipOver(g, vec, otherShip.GetWorldPos(g.state, this));
		g.Pop();
	}

	// "Your hand is full! (10 cards)"
	public void RenderFullHandWarning(G g)
	{
		// The countdown runs while rendering, so it only advances when this method is called.
		this.fullHandWarning = Math.Max(0.0, this.fullHandWarning - g.dt);
		if (this.fullHandWarning <= 0.0)
		{
			return;
		}
		SharedArt.WarningPopup(g, UK.combat_handWarning, Loc.T("combat.fullHandWarning", "Your hand is full! (10 cards)"), cardCenter + new Vec(0.0, -5.0));
	}

	public void RenderShipUIs(G g)
	{
		// Both ship UIs slide in from 300 pixels off their own edge as introTimer grows.
		g.Push(rect: new Rect() + arenaPos);

		// draw player node
		if(ShouldDrawPlayerUI(g))
			g.state.ship.RenderShipUI(g, GetCamOffset() + new Vec(0, 113) + new Vec(0, Mutil.AnimHelper(introTimer, 300, 0, 1200, PLAYER_SHIP_DELAY)), "combat_ship_player", true, false, true);

		// draw enemy node
		if(ShouldDrawEnemyUI(g))
		otherShip.RenderShipUI(g, GetCamOffset() + new Vec(0, 11) + new Vec(0, Mutil.AnimHelper(introTimer, -300, 0, 1200, ENEMY_SHIP_DELAY)), "combat_ship_enemy", true, false, true);

		g.Pop();
	}

	public void RenderEnergy(G g)
	{
		Box box = g.Push(UK.combat_energy, new Rect(Mutil.AnimHelper(introTimer, -90, 0, 360, ENERGY_DELAY), 0, 30, 29) + energyPos, null, false, false, true);
		Vec vec = box.rect.xy;

		if (box.IsHover()) g.tooltips.AddGlossary(vec + new Vec(31, 0), "combat.energyCounter");
		Draw.Sprite(Spr.combat_energy, vec.x - 1, vec.y - 1);
		// The counter turns red at zero energy; the active pulses blend toward their colours, and
		// the glow uses whichever pulse is stronger.
		Color color = ((energy > 0) ? Colors.textMain : Colors.redd);

		// ppt shifts the number sideways while the bad pulse lasts, giving a shake.
		double ppt = Mutil.GetPulse(g.state.time, pulseEnergyBad, 0.5);
		if(this.pulseEnergyBad>0)color= Color.Lerp (color, Colors.pulseEnergyBadText, pulseEnergyBad / 0.5);
		if(this.pulseEnergyGood>0)color= Color.Lerp (color, Colors.pulseEnergyGoodText, pulseEnergyGood / 0.5);
		Color co = this.pulseEnergyGood > this.pulseEnergyBad ? Colors.pulseEnergyGoodGlow : Colors.pulseEnergyBadGlow;
		Glow.Draw(vec + new Vec(16, 14), 50,co.gain(Math.Max(this.pulseEnergyGood, this.pulseEnergyBad) / 0.5));

		Draw.Text(DB.IntStringCache(energy), vec.x + 16 + ppt, vec.y + 7, DB.stapler, color, align: TAlign.Center);
		g.Pop();
	}

	public void RenderDeck(G g)
	{
		// The pile only takes clicks while it holds cards, and OnMouseDown then opens a browse
		// view of it.
		Box box = g.Push(rect: new Rect(deckPos.x + Mutil.AnimHelper(introTimer, -90, 0, 360, DECK_DELAY), deckPos.y, 25, 34), key: UK.combat_deck, onMouseDown: (g.state.deck.Count > 0) ? this : null);
		Vec vec = box.rect.xy;

		if (box.IsHover())
		{
			bool hasCardsInPile = g.state.deck.Count > 0;

			// The tooltip sits higher when the extra see-more line is added.
			Vec pos = vec + new Vec(0, hasCardsInPile ? -50 : -36);
			g.tooltips.AddGlossary(pos, "destination.drawPile");
			if (hasCardsInPile) g.tooltips.AddText(pos, SeeMoreText());
		}
		Draw.Sprite((g.state.deck.Count == 0) ? Spr.combat_pile_empty : (box.IsHover() ? Spr.combat_pile_hover : Spr.combat_pile), vec.x - 1, vec.y - 1);
		// A non-empty pile sprite is drawn 2 pixels up and left, so the count moves with it.
		Vec position = vec + new Vec(5, 26) + ((g.state.deck.Count == 0) ? default(Vec) : new Vec(-2, -2));
		Draw.Text(DB.IntStringCache(g.state.deck.Count()), (int)position.x, (int)position.y, null, Colors.textMain);
		g.Pop();
	}

	public void RenderDiscard(G g)
	{
		// noLerpPos is on while the pile is empty.
		Box box = g.Push(rect: new Rect(discardPos.x + Mutil.AnimHelper(introTimer, 90, 0, 360, DISCARD_DELAY), discardPos.y, 25, 34), key: UK.combat_discard, onMouseDown: (discard.Count > 0) ? this : null, noLerpPos: discard.Count <= 0);
		Vec vec = box.rect.xy;

		if (box.IsHover())
		{
			bool hasCardsInPile = discard.Count > 0;
			Vec pos = vec + new Vec(0, hasCardsInPile ? -68 : -54);
			g.tooltips.AddGlossary(pos, "destination.discardPile");
			if (hasCardsInPile) g.tooltips.AddText(pos, SeeMoreText());
		}

		Draw.Sprite((discard.Count == 0) ? Spr.combat_pile_empty : (box.IsHover() ? Spr.combat_pile_hover : Spr.combat_pile), vec.x - 1, vec.y - 1);
		Vec position = vec + new Vec(5, 26) + ((discard.Count == 0) ? default(Vec) : new Vec(-2, -2));
		Draw.Text(DB.IntStringCache(discard.Count), (int)position.x, (int)position.y, null, Colors.textMain);
		g.Pop();
	}

	public void RenderExhaust(G g)
	{
		// Same layout as RenderDiscard, using the smaller exhaust sprites and a literal 0.4 delay.
		Box box = g.Push(rect: new Rect(exhaustPos.x + Mutil.AnimHelper(introTimer, 90, 0, 360, 0.4), exhaustPos.y, 19, 25), key: UK.combat_exhaust, onMouseDown: (exhausted.Count > 0) ? this : null, noLerpPos: (exhausted.Count <= 0));
		Vec vec = box.rect.xy;

		if (box.IsHover())
		{
			bool hasCardsInPile = exhausted.Count > 0;
			Vec pos = vec + new Vec(0, hasCardsInPile ? -62 : -50);
			g.tooltips.AddGlossary(pos, "destination.exhaustPile");
			if (hasCardsInPile) g.tooltips.AddText(pos, SeeMoreText());
		}

		Draw.Sprite((exhausted.Count == 0) ? Spr.combat_exhaustPile_empty : (box.IsHover() ? Spr.combat_exhaustPile_hover : Spr.combat_exhaustPile), vec.x - 1, vec.y - 1);
		Vec position = vec + new Vec(5, 15) + ((exhausted.Count == 0) ? default(Vec) : new Vec(-2, -2));
		Draw.Text(DB.IntStringCache(exhausted.Count), (int)position.x, (int)position.y, null, Colors.textMain);
		g.Pop();
	}

	public void OnMouseDown(G g, Box b)
	{
		// The eyeball toggle is the only click handled while a sub-route is open.
		if (b.key == UK.eyeball)
		{
			Audio.Play(Event.Click);
			eyeballPeek = !eyeballPeek;
			return;
		}
		// While a sub-route is open, even when peeked at, the combat itself takes no clicks.
		if (routeOverride != null)
			return;
		Card card = TryGetHandCardFromBox(b);
		if (card != null)
		{
			OnHandCardClick(g, card);
			return;
		}
		// A single box key can match several checks below, but each key is compared one at a time.
		if (b.key == UK.combat_endTurn)
			EndTurn(g);
		if (b.key == UK.btn_move_left || b.key == UK.btn_move_right)
		{
			Audio.Play(Event.Click);
			DoEvade(g, b.key == UK.btn_move_left ? -1 : 1);
		}
		if (b.key == UK.btn_moveDrones_left || b.key == UK.btn_moveDrones_right)
		{
			Audio.Play(Event.Click);
			DoDroneShift(g, b.key == UK.btn_moveDrones_left ? -1 : 1);
		}
		// Pile boxes open a browse sub-route, which stops the action queue until it closes.
		CardBrowse.Source? pile = b.key == UK.combat_deck ? CardBrowse.Source.DrawPile
			: b.key == UK.combat_discard ? CardBrowse.Source.DiscardPile
			: b.key == UK.combat_exhaust ? CardBrowse.Source.ExhaustPile
			: null;
		if (pile != null)
		{
			Audio.Play(Event.Click);
			routeOverride = new CardBrowse { mode = CardBrowse.Mode.Browse, browseSource = pile.Value };
		}
	}

	/// <summary>
	/// Gamepad shortcuts shown by Render: Y peeks or ends the turn, X toggles card tooltips, the
	/// triggers evade and the bumpers shift drones. Called for the root, the peek listener and
	/// each hand card; only the first two act.
	/// </summary>
	public void OnInputPhase(G g, Box b)
	{
		if (b.key == UK.eyeball_gamepad_listener)
		{
			if (Input.GetGpDown(Btn.Y))
			{
				Audio.Play(Event.Click);
				eyeballPeek = !eyeballPeek;
			}
			return;
		}
		// Root shortcuts are ignored while a sub-route is open or peeking is on.
		if (b.key != UK.combat_root || routeOverride != null || eyeballPeek)
			return;
		if (Input.GetGpDown(Btn.X) && TutorialAllowsTooltipReminderYet(g))
			hideCardTooltips = !hideCardTooltips;
		// The Y button follows the same tutorial and finale rules that hide the End Turn prompt.
		if (Input.GetGpDown(Btn.Y) && TutorialAllowsEndTurnYet(g) && !FinaleDisabledEndTurn(g))
			EndTurn(g);
		// The same conditions under which RenderMoveButtons and RenderDroneShiftButtons show.
		if (!isPlayerTurn || g.state.ship.hull <= 0 || otherShip.hull <= 0)
			return;
		if (Input.GetGpDown(Btn.TriggerL))
			DoEvade(g, -1);
		if (Input.GetGpDown(Btn.TriggerR))
			DoEvade(g, 1);
		// Drone shifts need at least one midrow object, matching when the drone-shift buttons are
		// shown.
		if (stuff.Count > 0 && Input.GetGpDown(Btn.BumperL))
			DoDroneShift(g, -1);
		if (stuff.Count > 0 && Input.GetGpDown(Btn.BumperR))
			DoDroneShift(g, 1);
	}

	public void OnMouseDownRight(G g, Box b)
	{
		Card c = TryGetHandCardFromBox(b);
		if (c != null)
		{
			FlipCardInHand(g, c);
		}
	}

	private Card TryGetHandCardFromBox(Box b)
	{
		// Card boxes carry the card uuid in their key; a card not in the hand gives null.
		int? num = b.key?.ValueFor(UK.card);
		if (num == null)
		{
			return null;
		}
		int uuid = num.Value;
		return hand.FirstOrDefault((Card c) => c.uuid == uuid);
	}

	public void OnHandCardClick(G g, Card card)
	{
		// Debug builds: with X held, shift opens an upgrade screen on a copy and a plain click
		// removes the card.
		if (FeatureFlags.Debug && Input.GetKeyHeld(Keys.X))
		{
			if (Input.shift)
			{
				this.routeOverride = new CardUpgrade
				{
					cardCopy = Mutil.DeepCopy(card),
				};
				return;
			}
			hand.Remove(card);
			return;
		}
		else
		{
			int cardIdx = hand.IndexOf(card);
			bool suc = TryPlayCard(g.state, card);
			bool handHasCard = hand.Contains(card);
			// After a gamepad play that removed the card, focus moves to the card left of it,
			// clamped into the hand: playing index 0 focuses the new index 0.
			if(suc && Input.gamepadIsActiveInput && !handHasCard && hand.Count>0)
            {
				Input.currentGpKey = hand[Mutil.Clamp(cardIdx - 1, 0, hand.Count - 1)].UIKey();
			}
		}
	}

	public void FlipCardInHand(G g, Card card)
	{
		// Flips only cards that are flippable or floppable, and only while the action queue is
		// empty.
		if (card.GetDataWithOverrides(g.state).flippable || card.GetDataWithOverrides(g.state).floppable)
		{
			if (g.state.route is Combat combat)
			{
				if (combat.cardActions.Count == 0)
				{
					card.flipped = !card.flipped;
					if (card.GetDataWithOverrides(g.state).floppable)
					{
						// Floppable cards animate with a sign that follows the new side.
						card.flopAnim = 1 * (card.flipped ? 1 : -1);
					}
					else
					{
						card.flipAnim = 1;
					}
					card.OnFlip(g);
					g.state.storyVars.timesYouFlippedACardThisTurn++;
				}
			}
		}
	}









	public void RenderTooltipReminder(G g)
	{
		// Hidden until the tutorial gets there.
		if (!TutorialAllowsTooltipReminderYet(g)) return;

		if (eyeballPeek) return;

		// Hidden on the PC platform unless a gamepad is the active input.
		if (!Input.gamepadIsActiveInput && PlatformIcons.GetPlatform() == Platform.PC) return;

		if ((otherShip.ai as TheCobaltV2)?.specialExplosion != null) return;
		if (otherShip.ai is InvisiblePlaceholder) return;


		Vec offset = g.Push(UK.tooltip_reminder, new Rect(0, 0, 61, 25) + ((PlatformIcons.GetPlatform() == Platform.NX) ? gamepadCornerCta_top : gamepadCornerCta_bottom)).rect.xy + new Vec(Mutil.AnimHelper(introTimer, 90, 0, 360, 0.45), 0) + new Vec(61, 6);
		Draw.Sprite(PlatformIcons.GetPlatformIcon(Btn.X), offset.x, offset.y, false, false, 0, null, new Vec(1, 0), null, null, (PlatformIcons.GetPlatform() == Platform.NX) ? (Color?)Colors.textMain : null);

		Draw.Sprite(!hideCardTooltips ? Spr.miscUI_tooltipReminder_on : Spr.miscUI_tooltipReminder_off, offset.x - 34, offset.y);
		g.Pop();
	}

	bool TutorialAllowsTooltipReminderYet(G g)
	{
		if (!g.state.storyVars.skipTutorial)
		{
			// In the first tutorial fight this stays hidden until the tutorial list contains that
			// step key, unless the tutorial is skipped.
			if (otherShip.ai is LightFighterFirstEnemyEver && !g.state.storyVars.tutorial.Contains("3.4")) return false;
		}
		return true;
	}

	public void RenderEndTurn(G g)
	{
		// Hidden until the tutorial gets there.
		if (!TutorialAllowsEndTurnYet(g)) return;
		if (FinaleDisabledEndTurn(g)) return;
		if (eyeballPeek) return;


		if ((otherShip.ai as TheCobaltV2)?.specialExplosion != null) return;
		if (otherShip.ai is InvisiblePlaceholder) return;

		// The prompt stands out once no energy is left, no zero-cost card is in hand and the
		// player can act.
		bool hasUsedAllCards = energy <= 0 && !hand.Any((c)=>c.GetCurrentCost(g.state)==0) && PlayerCanAct(g.state);
		// Mouse on the PC platform gets a text button; every other case gets the gamepad prompt,
		// which glows when the prompt stands out.
		if (!Input.gamepadIsActiveInput && PlatformIcons.GetPlatform() == Platform.PC)
		{
			if (SharedArt.ButtonText(g, endTurnPos + new Vec(Mutil.AnimHelper(introTimer, 90, 0, 360, END_TURN_DELAY), 0), UK.combat_endTurn, Loc.T("combat.endTurn"), textColor: hasUsedAllCards ? Colors.textMain : Colors.textFaint, onMouseDown: this, showAsPressed: Input.GetGpHeld(Btn.Y)).isHover)
			{
				isHoveringEndTurn = 2;
			}
		}
		else
        {
			Vec v = g.Push(UK.combat_endTurn, new Rect(0, 0, 61, 25) +  ((PlatformIcons.GetPlatform()== Platform.NX) ? gamepadCornerCta_bottom : gamepadCornerCta_top)).rect.xy + new Vec(Mutil.AnimHelper(introTimer, 90, 0, 360, END_TURN_DELAY), 0) + new Vec(61, 6);

			if (hasUsedAllCards)
			{
				Glow.Draw(v + new Vec(-17, 8), new Vec(100, 70), new Color("ff9933").gain(0.55 + 0.1 * Math.Cos(endTurnGlowTimer * 2.5)));
				endTurnGlowTimer += g.dt;
			}
            else
            {
				endTurnGlowTimer = 0.0;
			}

			Draw.Sprite(PlatformIcons.GetPlatformIcon(Btn.Y), v.x, v.y, false, false, 0, null, new Vec(1, 0), null, null, PlatformIcons.GetPlatform() == Platform.NX ? (hasUsedAllCards ? new Color("ffcc99") : Colors.textMain) : (Color?)null);
			Draw.Text(Loc.T("combat.endTurn"), v.x-14, v.y+4, align: TAlign.Right, color: hasUsedAllCards? new Color("ffcc99"): Colors.textMain, outline: Colors.black);
			g.Pop();
        }
    }

	string SeeMoreText()
	{
		// The glossary key picks mouse or controller text, and the button label depends on the
		// platform, falling back to the first case.
		string bind = (PlatformIcons.GetPlatform() == Platform.PC) ? "destination.seeMore.mouse" : "destination.seeMore.controller";
		string text;
		switch (PlatformIcons.GetPlatform())
		{
		case Platform.Xbox:
			text = Loc.T("controller.xbox.a");
			break;
		case Platform.NX:
			text = Loc.T("controller.nx.a");
			break;
		case Platform.PS:
			text = Loc.T("controller.ps.x");
			break;
		default:
			text = Loc.T("controller.xbox.a");
			break;
		}
		return "<c=keyword>" + Loc.T(bind, true, text) + "</c>";
	}

	bool TutorialAllowsEndTurnYet(G g)
	{
		if (!g.state.storyVars.skipTutorial)
		{
			// In the first tutorial fight End Turn stays hidden only while energy remains and the
			// tutorial lacks that step.
			if (otherShip.ai is LightFighterFirstEnemyEver && !g.state.storyVars.tutorial.Contains("1.5") && energy > 0) return false;
		}
		return true;
	}

	bool FinaleDisabledEndTurn(G g)
	{
		if (otherShip.ai is FinaleFrienemy ff && ff.finalPhase) 
			return true;

		return false;
	}
	public void EndTurn(G g)
	{
		// Ignored while actions are running or a ship is dead; the turn ends through a queued
		// AEndTurn.
		if (PlayerCanAct(g.state))
		{
			Audio.Play(FSPRO.Event.Click);
			Queue(new AEndTurn());
		}
	}

	public void RenderDrones(G g)
	{
		g.Push(rect: new Rect() + arenaPos + GetCamOffset());

		foreach (StuffBase item in this.stuff.Values)
		{
			Box box = g.Push(new UIKey(UK.midrow, item.x), rect: item.GetGetRect());
			// Hide tooltip behind the cockpit window
			if(box.rect.x > 60 && box.rect.x < 464 && box.IsHover()) g.tooltips.Add(box.rect.xy + new Vec(16, 24), item.GetTooltips());

			item.Render(g, box.rect.xy);
			g.Pop();
		}
		foreach (StuffBase item in this.stuffOutro)
		{
			Box box = g.Push(rect: item.GetGetRect());
			item.Render(g, box.rect.xy);
			g.Pop();
		}

		g.Pop();
	}

	public void RenderDroneShields(G g)
	{
		g.Push(rect: new Rect() + arenaPos + GetCamOffset());
		foreach (StuffBase item in this.stuff.Values)
		{
			item.RenderShield(g);
		}
		foreach (StuffBase item in this.stuffOutro)
		{
			item.RenderShield(g);
		}

		g.Pop();
	}

	bool ShouldDrawPlayerUI(G g)
    {
		if (g.state.ship.escapeTimer!=null)return false;
		if (g.state.ship.hull <= 0) return false;
		if ((otherShip.ai as TheCobaltV2)?.specialExplosion != null) return false;
		// The player UI also hides when the enemy UI is hidden and the enemy AI has the cooler
		// explosion.
		if (!ShouldDrawEnemyUI(g))
		{
			if (otherShip.ai?.HasCoolerExplosion() ?? false) return false;
		}
		return true;
	}

	bool ShouldDrawEnemyUI(G g)
    {
		if (otherShip.escapeTimer != null) return false;
		if (otherShip.hull <= 0) return false;
		if ((otherShip.ai as TheCobaltV2)?.specialExplosion != null) return false;
		if (otherShip.ai is FinaleFrienemy ff)
        {
			if (ff.hideEnemy) return false;
        }
		return true;
	}




	public void RenderHintsUnderlay(G g)
	{
		Vec vec = g.Push(rect: new Rect() + arenaPos).rect.xy;


		// Enemy intent lines show whenever the enemy UI does; the player's only while the player
		// can act.
		if (ShouldDrawEnemyUI(g))
		{

			for (int i = 0; i < otherShip.parts.Count; i++)
			{
				DrawIntentLinesForPart(otherShip, g.state.ship, i, otherShip.parts[i], vec + GetCamOffset());
			}
		}

		if (ShouldDrawPlayerUI(g))
		{
			if (PlayerCanAct(g.state))
			{
				for (int i = 0; i < g.state.ship.parts.Count; i++)
				{
					DrawIntentLinesForPart(g.state.ship, otherShip, i, g.state.ship.parts[i], vec + GetCamOffset());
				}
			}
		}

		g.Pop();
	}

	/// <summary>
	/// Draws a vertical line from the part's column to the target's hull when the target has a part
	/// there, or to the far back otherwise. A midrow object in that column cuts the line short with
	/// an end cap, except for missiles on the enemy's lines: source column 3, part 2 checks column
	/// 5.
	/// </summary>
	void DrawIntentLinesForPart(Ship shipSource, Ship shipTarget, int i, Part part, Vec v)
	{
		if (part.intent is IntentAttack || part.hilight)
		{
			IntentAttack attack = part.intent as IntentAttack;
			Color c = attack != null && attack.status != null ? Colors.attackStatusHint : Colors.attackHint;
			if (shipSource.isPlayerShip)c = Colors.attackStatusHintPlayer;
				bool willHitHull = shipTarget.HasNonEmptyPartAtWorldX(shipSource.x + i);
			Vec startPos = new Vec(shipSource.xLerped * 16, 0) + FxPositions.Hull(i, shipSource.isPlayerShip) - new Vec(7, 0);
			Vec endPos = new Vec(shipSource.xLerped * 16, 0) + (willHitHull ? FxPositions.Hull(i, shipTarget.isPlayerShip) : FxPositions.WayBack(i, shipTarget.isPlayerShip)) + new Vec(8, 0);

			startPos = startPos.round();
			endPos = endPos.round();

			if (stuff.TryGetValue(shipSource.x + i, out var maybeDrone))
			{
				if (!(maybeDrone is Missile) || shipSource.isPlayerShip)
				{
					endPos.y = FxPositions.Drone(i).y -2;
					bool xFlip = false;
					bool yFlip = !shipSource.isPlayerShip;
					double extraRot = 0.0;
					Draw.Sprite(Spr.parts_hilight_endcap, v.x + startPos.x, v.y + endPos.y, xFlip, yFlip, extraRot, null, new Vec(0.0, 0.5), null, null, c, BlendMode.Screen);
				}
			}

			Rect r = Rect.FromPoints(startPos, endPos);
			Draw.Rect(v.x + r.x, v.y + r.y, r.w, r.h, c, BlendMode.Screen);
		}
	}

	private void RenderEnvHazard(G g)
	{
		FightModifier modifier = this.modifier;
		if (modifier != null)
		{
			string text = modifier.GetNameLoc();
			// The text width plus 37 pixels sizes the panel, which is right-aligned to marginRect
			// at y 82.
			double width = Draw.Text(text, 0, 0, DB.pinch, Colors.textBold, null, null, null, TAlign.Right, true, 6, null, null, null, null, false).w;
			int num = (int)width + 37;
			Box box = g.Push(UK.env_modifier_warning, new Rect((int)(marginRect.w - num), 82, num, 21));
			Vec vec = box.rect.xy;
			SpriteUtil.ThreeSlice(Spr.panels_env_hazard, (int)vec.x, (int)vec.y, num, 21, 63, 3, 5, Colors.white);
			Draw.Text(text, vec.x + num - 8, vec.y + 5.0, DB.pinch, Colors.textBold, null, null, null, TAlign.Right, false, 6, null, null, null, null, false);
			Draw.Sprite(modifier.Icon(), vec.x + 10.0, vec.y + 4.0);
			Draw.Sprite(Spr.icons_envHazard, vec.x - 5.0, vec.y + 4.0, false, false, 0.0, null, null, null, null, Colors.white.gain(0.75 + 0.25 * Math.Sin(g.state.time * 4.0)), null, null, null);
			// Hovering the panel shows the modifier's own tooltips.
			if (box.IsHover())
			{
				g.tooltips.Add(vec + new Vec(23, 23), modifier.GetTooltips(g.state, this));
			}
			g.Pop();
		}
	}
}
