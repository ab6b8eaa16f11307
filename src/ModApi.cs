/*
 * Holds three groups of code: a base class for objects placed in a column `x`, a store of story
 * and progress variables, and a per-frame tooltip collector with its renderer. `StuffBase.Update`
 * advances age, horizontal easing, the vertical hit animation and pulse each frame, and
 * `GetOffset` turns that state into a draw offset for `Render` and `RenderShield`. When a named
 * object is destroyed, `DoDestroyedEffect` writes its name into
 * `StoryVars.lastNamedDroneDestroyed`. `StoryVars` resets in a cascade: action flags, turn
 * counters, combat state, then run state, while unlocks and win counts persist. Tooltips are added
 * during a frame at one position, drawn by `Render` after a delay, and cleared by `OnFrameDone`.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

public class StuffBase
{
	public const double ANIM_WAIT = 1.0;
	public const double ANIM_END_HIT = 3.5;
	public const double ANIM_END_MISS = 14.0;

	/// <summary>
	/// Column index of the object; pixel positions use 16 per column, through `xLerped` in
	/// `GetGetRect` and directly in `DoDestroyedEffect`.
	/// </summary>
	public int x;

	public double age;

	/// <summary>
	/// Rests at 1.0. `GetOffset` slides the object by `(1 - yAnimation) * 16`, so values other than
	/// 1 move it vertically; `Update` lets it pass 1 only while `isHitting` is set.
	/// </summary>
	public double yAnimation = 1.0;

	public double xLerped;

	public bool isHitting;

	public bool fromPlayer = true;

	/// <summary>
	/// Decays by 2 per second to zero in `Update`; `GetOffset` turns it into a push of up to 16
	/// pixels, reaching the full push once `pulse * 1.3` reaches 1.
	/// </summary>
	public double pulse;

	/// <summary>
	/// Kept out of JSON serialization; any positive value makes `ShouldDrawHilight` draw the
	/// outline.
	/// </summary>
	[JsonIgnore]
	public int hilight;

	public bool targetPlayer;

	public bool bubbleShield;

	/// <summary>
	/// When non-null, `DoDestroyedEffect` copies it into story variables so dialogue can refer to
	/// the destroyed object by name.
	/// </summary>
	public string? droneNameAccordingToIsaac = null;

	public virtual List<string> PossibleDroneNames()
	{
		return [];
	}

	public virtual bool IsFriendly()
	{
		return false;
	}

	public virtual bool IsHostile()
	{
		return false;
	}

	public virtual bool Invincible()
	{
		return false;
	}

	/// <summary>
	/// A 16×32 box at y 49, horizontally at `xLerped * 16`; for example, `xLerped` 3 gives x 48.
	/// Because it uses the eased column, the box follows the slide rather than jumping.
	/// </summary>
	public Rect GetGetRect()
	{
		return new Rect(xLerped * 16.0, 49.0, 16.0, 32.0);
	}

	public virtual string GetDialogueTag()
	{
		return "stuff";
	}

	public virtual string MKGlossary(string drone)
	{
		return ("midrow.{0}").FF(drone);
	}

	public virtual bool GetIsDoneAnimatingAsExtraStuff()
	{
		return false;
	}

	/// <summary>
	/// Outside combat, no outline is drawn; in combat the outline shows when this object is
	/// hilighted or a drone move is being hovered.
	/// </summary>
	protected bool ShouldDrawHilight(G g)
	{
		if (g.state.route is Combat combat)
		{
			return hilight > 0 || combat.isHoveringDroneMove > 0;
		}
		return false;
	}

	/// <summary>
	/// The outlined sprite is drawn first, one pixel further up and left with screen blending, so
	/// the normal sprite lands on top of it.
	/// </summary>
	public void DrawWithHilight(G g, Spr id, Vec v, bool flipX = false, bool flipY = false)
	{
		if (ShouldDrawHilight(g))
		{
			Draw.Sprite(SpriteLoader.GetOutlined(id), v.x - 2.0, v.y - 2.0, flipX, flipY, 0.0, null, null, null, null, Colors.droneOutline, BlendMode.Screen);
		}
		Draw.Sprite(id, v.x - 1.0, v.y - 1.0, flipX, flipY);
	}

	public void Update(G g)
	{
		age += g.dt;
		// Eases the drawn column toward the logical column `x`, so a move animates instead of
		// teleporting.
		xLerped = Mutil.SnapLerp(xLerped, x, 25.0, g.dt);
		// Speed grows with progress: `yAnimation` 1 maps to 1 and 14 maps to 5 (clamped), times 8
		// per second. At 7.5 the factor is 3, giving 24 units per second.
		double amt = Mutil.RemapClamped(1.0, 14.0, 1.0, 5.0, yAnimation) * 8.0 * g.dt;
		// Without a hit the value is capped at 1, the rest position; during a hit it keeps
		// climbing with no cap.
		yAnimation = Math.Min(yAnimation + amt, isHitting ? double.MaxValue : 1.0);
		// For example, a pulse of 0.5 fades to zero in 0.25 seconds.
		pulse = Math.Max(0.0, pulse - g.dt * 2.0);
	}

	public virtual Spr? GetIcon()
	{
		return null;
	}

	public virtual List<Tooltip> GetTooltips()
	{
		return [];
	}

	public virtual void Render(G g, Vec v)
	{
	}

	public virtual double GetWiggleRate()
	{
		return 0.0;
	}

	public virtual double GetWiggleAmount()
	{
		return 0.0;
	}

	/// <summary>
	/// Vertical slide plus pulse plus wiggle. The slide direction is -16 when targeting the player
	/// and +16 otherwise, flipped while `yAnimation` &lt; 1 if `targetPlayer` equals `fromPlayer`.
	/// Example: `yAnimation` 0.5, `targetPlayer` false, `fromPlayer` true gives 0.5 × 16 = 8.
	/// </summary>
	public virtual Vec GetOffset(G g, bool doRound = false)
	{
		bool areFriendly = targetPlayer == fromPlayer;
		Vec v = new Vec(0.0, (1.0 - yAnimation) * (targetPlayer ? -16 : 16) * ((yAnimation < 1.0 && areFriendly) ? -1 : 1)) + new Vec(0.0, (targetPlayer ? -16 : 16) * Mutil.Clamp(pulse * 1.3, 0.0, 1.0));
		double wiggleRate = GetWiggleRate();
		// Phase is seeded from the column so objects in different columns wiggle out of step; with
		// the default amount of 0 there is no wiggle.
		double randomOffset = Mutil.Rand(x) * Math.PI * 2.0;
		// The vertical axis runs 1.3 times faster than the horizontal one, tracing a drifting loop
		// rather than a line.
		Vec vec = new(Math.Sin(randomOffset + g.state.time * wiggleRate), Math.Cos(randomOffset + Math.PI + g.state.time * wiggleRate * 1.3));
		if (doRound)
		{
			vec = vec.round();
		}
		return v + GetWiggleAmount() * vec;
	}

	public void RenderShield(G g)
	{
		if (!bubbleShield)
		{
			return;
		}
		// The shield is placed relative to the pushed box and shifted by the same offset as the
		// object, so it bobs with it; the `Pop` after drawing balances this `Push`.
		Box box = g.Push(null, GetGetRect());
		Vec offset = GetOffset(g);
		Draw.Sprite(Spr.drones_shield, box.rect.x - 5.0 + offset.x, box.rect.y + 3.0 + offset.y);
		g.Pop();
	}

	public virtual List<CardAction>? GetActions(State s, Combat c)
	{
		return null;
	}

	public virtual List<CardAction>? GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
	{
		return null;
	}

	public virtual List<CardAction>? GetActionsOnShotWhileInvincible(State s, Combat c, bool wasPlayer, int damage)
	{
		return null;
	}

	public static void DroneExplosionCommon(Combat c, int x)
	{
	}

	/// <summary>
	/// Shakes the screen and spawns an explosion at column pixel `x * 16 + 7.5`, y 64, then records
	/// the object's name if it has one.
	/// </summary>
	public virtual void DoDestroyedEffect(State s, Combat c)
	{
		s.AddShake(0.5);
		c.fx.Add(new AsteroidExplosion
		{
			pos = new Vec(x * 16, 60.0) + new Vec(7.5, 4.0)
		});
        if (droneNameAccordingToIsaac != null) s.storyVars.lastNamedDroneDestroyed = droneNameAccordingToIsaac;
    }
}

public class StoryVars
{
    /// <summary>
    /// Cleared in part by `ResetAfterRun` so repeatable map nodes can reappear; `visitedNodesCount`
    /// is never trimmed there.
    /// </summary>
    public HashSet<string> visitedNodes = [];
    public Dictionary<string, int> visitedNodesCount = [];
    public Dictionary<string, int> enemyDefeated = [];
    public Dictionary<string, int> enemyLostTo = [];

    public HashSet<string> enemyHatPicked = [];
    public HashSet<string> cardsOwned = [];
    public HashSet<string> artifactsOwned = [];
    public HashSet<string> oncePerRunTags = [];
    public HashSet<string> oncePerCombatTags = [];
    /// <summary>
    /// Despite the names, these two sets are emptied by `ResetAfterCombatLine`.
    /// </summary>
    public HashSet<Status> statusesPlayerGainedThisTurn = [];
    public HashSet<Status> statusesEnemyGainedThisTurn = [];
    public HashSet<string> namedDronesSpawned = [];
    public HashSet<string> hasAddedCardThisRun = [];
    public HashSet<string> tutorial = [];

    public bool beatFinale = false;

    /// <summary>
    /// Persistent unlock sets; the matching `ToAnnounce` lists queue only newly added entries and
    /// are emptied by `ResetAfterRun`.
    /// </summary>
    public HashSet<Deck> unlockedChars = [];
    public List<Deck> unlockedCharsToAnnounce = [];
    public HashSet<string> unlockedShips = [];
    public List<string> unlockedShipsToAnnounce = [];

    public double runTimer = 0;
    public Dictionary<Deck, int> memoryUnlockLevel = [];
    #region Old Vitals
    /// <summary>
    /// Serialized as the enum member names instead of numbers.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum SpikeNames
    {
        spike,
        george,
        bramblepelt,
        spiketwo
    }
    public int runCount;
    public int winCount;
    public string lastEnemy;
    public string lastShopAction;
    public string lastDeathZone;
    public bool hasStartedGame = false;
    public int combatsThisRun = 0;
    public int combatTurnsThisRun = 0;
    public int hullDamageTakenThisRun = 0;
    public bool hasBeatenDemo = false;
    public bool hasBeatenTutorial = false;
    public string afterCombat = null;
    public SpikeNames spikeName = SpikeNames.spike;
    public bool playerShotJustMissed;
    public bool playerShotJustHit;
    public bool playerShotWasFromStrafe;
    public bool playerShotWasFromPayback;
    public bool playerJustShuffledDiscardIntoDrawPile;
    public bool shipsDontOverlapAtAll;
    public Deck? whoDidThat = null; 
    public int? costOfCardJustPlayed = null;
    public bool enemyShotJustMissed;
    public bool enemyShotJustHit;
    public int cardsPlayedThisTurn;
    public int movesThisTurn;
    public bool damageHasBeenDealt;
    public bool turnStart;
    public int damageDealtToEnemyThisTurn;
    public int damageDealtToPlayerThisTurn;
    public int damageBlockedByPlayerArmorThisTurn;
    public int damageBlockedByEnemyArmorThisTurn;
    public bool playerJustPiercedEnemyArmor;
    public bool playerJustShotAMidrowObject;
    public bool playerJustShotASoccerBall;
    public bool goingToOverheat;
    public bool wasGoingToOverheatButStopped;
    public bool justOverheated;
    public int timesYouFlippedACardThisTurn;
    public int damageDealtToEnemyThisAction;
    public string lastNamedDroneSpawned;
    public string lastNamedDroneDestroyed;
    public Deck? runWinChar;
    public bool skipTutorial = false;

    /// <summary>
    /// Clears flags that describe the latest shot or action; `ResetAfterCombat` also calls it.
    /// </summary>
    public void ResetAfterCombatLine()
    {
        turnStart = false;
        playerShotJustMissed = false;
        playerShotJustHit = false;
        playerShotWasFromPayback = false;
        playerShotWasFromStrafe = false;
        playerJustShuffledDiscardIntoDrawPile = false;
        playerJustShotAMidrowObject = false;
        playerJustShotASoccerBall = false;
        whoDidThat = null;
        costOfCardJustPlayed = null;
        enemyShotJustMissed = false;
        enemyShotJustHit = false;
        statusesPlayerGainedThisTurn.Clear();
        statusesEnemyGainedThisTurn.Clear();
        damageDealtToEnemyThisAction = 0;
        lastNamedDroneDestroyed = null;
        lastNamedDroneSpawned = null;
        playerJustPiercedEnemyArmor = false;
        justOverheated = false;
    }

    /// <summary>
    /// Zeroes counters that accumulate over one turn.
    /// </summary>
    public void ResetAfterEndTurn()
    {
        cardsPlayedThisTurn = 0;
        movesThisTurn = 0;
        damageDealtToEnemyThisTurn = 0;
        damageDealtToPlayerThisTurn = 0;
        damageBlockedByPlayerArmorThisTurn = 0;
        damageBlockedByEnemyArmorThisTurn = 0;
        goingToOverheat = false;
        wasGoingToOverheatButStopped = false;
        timesYouFlippedACardThisTurn = 0;
    }

    /// <summary>
    /// Runs the turn and action resets first, then clears combat-scoped tags and state.
    /// </summary>
    public void ResetAfterCombat()
    {
        ResetAfterEndTurn();
        ResetAfterCombatLine();
        oncePerCombatTags.Clear();

        damageHasBeenDealt = false;
        cardsPlayedThisTurn = 0;
        movesThisTurn = 0;
        lastNamedDroneDestroyed = null;
        lastNamedDroneSpawned = null;
        shipsDontOverlapAtAll = false;
    }

    /// <summary>
    /// Each call counts as a finished run: it increments `runCount` after clearing all combat and
    /// run-scoped data.
    /// </summary>
    public void ResetAfterRun()
    {
        ResetAfterCombat();
        runCount += 1;
        runTimer = 0;
        oncePerRunTags.Clear();
        hasAddedCardThisRun.Clear();
        unlockedCharsToAnnounce.Clear();
        unlockedShipsToAnnounce.Clear();
        namedDronesSpawned.Clear();
        enemyHatPicked.Clear();
        combatTurnsThisRun = 0;
        hullDamageTakenThisRun = 0;
        runWinChar = null;

        // Collects keys of story nodes that can spawn on the map and are not once-only, then
        // removes them from `visitedNodes`. Once-only and non-map nodes stay marked as visited
        // across runs.
        List<string> visitedNodesThatAreNotImportantForWinningTheGameSoWeNeedToNukeThemFromTheListSoTheyCanBeSeenNextRun = [];
        foreach (KeyValuePair<string, StoryNode> v in DB.story.all)
        {
            if (v.Value.canSpawnOnMap == true && !v.Value.once)
                visitedNodesThatAreNotImportantForWinningTheGameSoWeNeedToNukeThemFromTheListSoTheyCanBeSeenNextRun.Add(v.Key);

            // note: don't reset visitedNodesCount or enemyDefeated
        }
        foreach (string v in visitedNodesThatAreNotImportantForWinningTheGameSoWeNeedToNukeThemFromTheListSoTheyCanBeSeenNextRun)
            visitedNodes.Remove(v);
    }

    /// <summary>
    /// A missing key starts at 0, so the first loss recorded gives 1; `RecordEnemyDefeated` and
    /// `UnlockOneMemory` use the same pattern.
    /// </summary>
    public void RecordEnemyLostTo(string enemyType)
    {
        if (!enemyLostTo.ContainsKey(enemyType)) enemyLostTo[enemyType] = 0;
        enemyLostTo[enemyType] += 1;
    }

    public void RecordEnemyDefeated(string enemyType)
    {
        if (!enemyDefeated.ContainsKey(enemyType)) enemyDefeated[enemyType] = 0;
        enemyDefeated[enemyType] += 1;
    }

    public void UnlockOneMemory(Deck deck)
    {
        if (!memoryUnlockLevel.ContainsKey(deck)) memoryUnlockLevel[deck] = 0;
        memoryUnlockLevel[deck] += 1;
    }

    /// <summary>
    /// Returns a fresh set: the three starting characters, the extra decks when unlocks are
    /// bypassed, and everything saved in `unlockedChars`. Editing the result does not change saved
    /// state.
    /// </summary>
    public HashSet<Deck> GetUnlockedChars()
    {
        var result = new HashSet<Deck>() { Deck.dizzy, Deck.riggs, Deck.peri };
        if (FeatureFlags.BypassUnlocks)
        {
            result.Add(Deck.goat);
            result.Add(Deck.eunice);
            result.Add(Deck.hacker);
            result.Add(Deck.shard);
            result.Add(Deck.colorless);
        }
        foreach (var unlocked in unlockedChars) result.Add(unlocked);

        return result;
    }

    public void OnBeatFinale(State state)
    {
        beatFinale = true;
        UnlockChar(Deck.colorless);
    }

    /// <summary>
    /// `HashSet.Add` returns false for a deck already present, so each deck is queued for
    /// announcement once.
    /// </summary>
    public void UnlockChar(Deck deck)
    {
        if (unlockedChars.Add(deck))
            unlockedCharsToAnnounce.Add(deck);
    }

    public HashSet<string> GetUnlockedShips()
    {
        var result = new HashSet<string> { "artemis" };
        if (FeatureFlags.BypassUnlocks)
        {
            result.Add("ares");
            result.Add("jupiter");
            result.Add("gemini");
            result.Add("boat");
        }
        foreach (var unlocked in unlockedShips) result.Add(unlocked);

        return result;
    }

    public void UnlockShip(string shipkey)
    {
        if (unlockedShips.Add(shipkey))
            unlockedShipsToAnnounce.Add(shipkey);
    }
    /// <summary>
    /// Unlocks chain by crew: a win with dizzy unlocks goat, goat unlocks eunice, eunice unlocks
    /// hacker. Difficulty above 0 unlocks ares, a crew without dizzy, riggs or peri unlocks gemini,
    /// and because `winCount` is raised first, the tenth win unlocks boat.
    /// </summary>
    public void RecordRunWin(State state)
    {
        hasBeatenDemo = true;
        winCount += 1;

        // With bypass on, the getters already return these unlocks, so nothing is recorded.
        if (!FeatureFlags.BypassUnlocks)
        {
            if (state.characters.Any(ch => ch.deckType == Deck.dizzy))
            {
                UnlockChar(Deck.goat);
            }
            if (state.characters.Any(ch => ch.deckType == Deck.goat))
            {
                UnlockChar(Deck.eunice);
            }
            if (state.characters.Any(ch => ch.deckType == Deck.eunice))
            {
                UnlockChar(Deck.hacker);
            }

            if (state.GetDifficulty() > 0)
            {
                UnlockShip("ares");
            }

            if (!state.characters.Any(ch => ch.deckType == Deck.dizzy) && !state.characters.Any(ch => ch.deckType == Deck.riggs) && !state.characters.Any(ch => ch.deckType == Deck.peri))
                UnlockShip("gemini");

            if (winCount >= 10)
                UnlockShip("boat");
        }
    }

    /// <summary>
    /// Uses the per-node count map, which `ResetAfterRun` leaves alone, so a node seen in an
    /// earlier run still counts.
    /// </summary>
    public bool HasEverSeen(string v)
    {
        return visitedNodesCount.ContainsKey(v);
    }

    #endregion
}
public struct Icon
{
    public Spr path;

    public int? number;

    public Color color;

    public bool flipY;

    public Icon(Spr path, int? number = null, Color? color = null, bool flipY = false)
    {
        this.path = path;
        this.number = number;
        // A null color falls back to the main text color.
        this.color = color ?? Colors.textMain;
        this.flipY = flipY;
    }
}

public class Tooltips
{
    public List<Tooltip> tooltips = [];

    public const double TOOLTIP_DELAY = 0.3;

    public double tooltipTimer;

    public Vec pos;

    /// <summary>
    /// `RenderMultiple` shifts the tooltip box to stay inside this rectangle.
    /// </summary>
    public static Rect SCREEN_LIMITS = new(2.0, 2.0, 476.0, 266.0);

    public void Update(G g)
    {
        tooltipTimer += g.dt;
    }

    /// <summary>
    /// The first tooltip of a frame fixes the position; later adds at any other position are
    /// dropped until `OnFrameDone` empties the list.
    /// </summary>
    public void Add(Vec pos, Tooltip tooltip)
    {
        if (tooltips.Count > 0 && this.pos != pos) return;

        tooltips.Add(tooltip);
        UpdateTooltipSpot(pos);
    }

    public void Add(Vec pos, string str)
    {
        if (tooltips.Count > 0 && this.pos != pos) return;

        tooltips.Add(new TTText(str));
        UpdateTooltipSpot(pos);
    }

    public void AddGlossary(Vec pos, string key)
    {
        Add(pos, new TTGlossary(key));
    }

    public void AddText(Vec vec, string v)
    {
        Add(vec, new TTText(v));
    }

    public void Add(Vec pos, IEnumerable<Tooltip> tts)
    {
        foreach (Tooltip tt in tts)
            Add(pos, tt);
    }

    public void AddGlossary(Vec pos, IEnumerable<string> keys)
    {
        foreach (string key in keys)
            AddGlossary(pos, key);
    }

    /// <summary>
    /// The timer restarts only when the position changes; `pos` survives `OnFrameDone`, so hovering
    /// the same spot across frames keeps counting toward the delay.
    /// </summary>
    private void UpdateTooltipSpot(Vec ttPos)
    {
        if (pos != ttPos)
        {
            tooltipTimer = 0.0;
            pos = ttPos;
        }
    }
    /// <summary>
    /// Static buffers are reused on every render to avoid allocation and are shared by all
    /// instances.
    /// </summary>
    private static HashSet<string> _seenGlossaryTts = new(50);

    private static List<Tooltip> _tooltipScratch = new(50);
    public void Render(G g)
    {
        // okay so
        // 1. we want to add all the card's traits
        // 2. there will likely be duplicates of multiple traits, probably on the cast tooltips
        // so let's dedup glossary entries only
        // but we also want to skip that if one of the tooltips is dialogue.chance  
        _tooltipScratch.Clear();
        // Each card tooltip is followed by the card's own tooltips, skipping nested card tooltips.
        foreach (var tt in tooltips)
        {
            _tooltipScratch.Add(tt);
            if (tt is TTCard card)
            {
                var tts = card.card.GetAllTooltips(g, DB.fakeState, card.showCardTraitTooltips);
                foreach (var tt2 in tts)
                    if (tt2 is not TTCard)
                        _tooltipScratch.Add(tt2);
            }
        }

        bool hasChance = false;
        foreach(var el in _tooltipScratch)
            if (el is TTGlossary { key: "dialogue.chance" })
            {
                hasChance = true;
                break;
            }
        if (!hasChance)
        {
            _seenGlossaryTts.Clear();
            int realCount = 0;
            // In-place compaction: `realCount` is the write index, and only glossary entries with
            // non-null `vals` are checked, keeping the first of each key. For example, [A, B, A']
            // keeps A and B, then the trailing slot is removed.
            for (int i = 0; i < _tooltipScratch.Count; i++)
            {
                bool remove = false;
                if (_tooltipScratch[i] is TTGlossary ttG && ttG.vals is not null)
                {
                    if (!_seenGlossaryTts.Add(ttG.key)) remove = true;
                }
                if (!remove) _tooltipScratch[realCount++] = _tooltipScratch[i];
            }
            _tooltipScratch.RemoveRange(realCount, _tooltipScratch.Count - realCount);
        }

        bool canShowTooltips;
        // When a gamepad is focused on cards in combat with no overlay route, the combat's
        // `hideCardTooltips` can also suppress tooltips.
        if (Input.gamepadIsActiveInput
            && g.state.route is Combat combat
            && g.state.routeOverride == null
            && combat.routeOverride == null
            && Input.currentGpKey?.ValueFor(UK.card) != null)
            canShowTooltips = !combat.hideCardTooltips && tooltipTimer > TOOLTIP_DELAY;
        else canShowTooltips = tooltipTimer > TOOLTIP_DELAY;
        if (Input.gamepadIsActiveInput)
        {
            // Holding any D-pad direction hides tooltips while the player is navigating.
            if (Input.GetGpHeld(Btn.DpUp) || Input.GetGpHeld(Btn.DpDown) || Input.GetGpHeld(Btn.DpLeft) || Input.GetGpHeld(Btn.DpRight)) canShowTooltips = false;
        }
        if (canShowTooltips && _tooltipScratch.Count > 0) Tooltip.RenderMultiple(g, pos, _tooltipScratch);
    }

    /// <summary>
    /// Must run after `Render` each frame, or tooltips from different frames would pile up.
    /// </summary>
    public void OnFrameDone()
    {
        tooltips.Clear();
    }
}
public class Tooltip
{
    public const int WIDTH = 100;

    /// <summary>
    /// The base tooltip draws nothing and reports a zero-size rectangle.
    /// </summary>
    public virtual Rect Render(G g, bool dontDraw)
    {
        return default;
    }
    /// <summary>
    /// Two passes: first measure every tooltip without drawing, then draw the frame and each
    /// tooltip. For heights 20 and 30, offset is 20+7+30+7−7 = 57 and box height is 57+2+12 = 71;
    /// width is the widest tooltip plus 12.
    /// </summary>
    public static void RenderMultiple(G g, Vec pos, List<Tooltip> tooltips)
    {
        int PADDING = 6;
        int TOOLTIP_GAP = 7;

        int offset = 0;
        int width = 0;

        foreach (Tooltip tooltip in tooltips)
        {
            Rect rect = tooltip.Render(g, dontDraw: true);
            offset += (int)rect.h + TOOLTIP_GAP;
            width = Math.Max(width, (int)rect.w);
        }
        offset -= TOOLTIP_GAP;

        Rect r1 = new Rect(pos.x - 1.0, pos.y - 1.0, width + PADDING * 2, offset + 2 + PADDING * 2);
        Rect rect2 = r1.KeepInside(Tooltips.SCREEN_LIMITS);
        Vec vec = g.Push(null, rect: rect2).rect.xy;
        // Three nested rectangles form a black edge, a one-pixel outline and a black fill.
        Draw.Rect(vec.x, vec.y, rect2.w, rect2.h, Colors.black);
        Draw.Rect(vec.x + 1.0, vec.y + 1.0, rect2.w - 2.0, rect2.h - 2.0, Colors.tooltipOutline);
        Draw.Rect(vec.x + 2.0, vec.y + 2.0, rect2.w - 4.0, rect2.h - 4.0, Colors.black);
        offset = 0;
        width = 0;
        foreach (Tooltip tooltip2 in tooltips)
        {
            // Each tooltip is drawn at x `PADDING`, y 3 plus the heights and gaps above it.
            g.Push(null, new Rect(PADDING, 3 + offset, 0.0, 0.0));
            Rect rect = tooltip2.Render(g, dontDraw: false);
            offset += (int)rect.h + TOOLTIP_GAP;
            width = Math.Max(width, (int)rect.w);
            g.Pop();
        }
        g.Pop();
    }
    protected static string GetIndent()
    {
        // Five spaces of indent, or six when the current locale is high-resolution.
        return (DB.currentLocale?.isHighRes != true) ? "     " : "      ";
    }
}
