using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

public class Ship
{
	/// <summary>
	/// Builds the localisation key "ship.{key}.name" in GetName and the glossary key
	/// "ship.{key}.desc".
	/// </summary>
	public string key = "default";

	public int baseEnergy = 3;

	public int baseDraw = 5;

	public int shardMaxBase = 3;

	/// <summary>
	/// Null leaves evade uncapped. When set, Set clamps evade to this value and GetStatusSize draws
	/// evade as bars instead of a number.
	/// </summary>
	public int? evadeMax;

	public int hpGainFromBossKills = 2;

	public int hpGainFromEliteKills;

	/// <summary>
	/// The list index is the part's local grid column. Each part is 16 pixels wide, so pixel widths
	/// throughout are 16 × parts.Count.
	/// </summary>
	public List<Part> parts = new List<Part>();

	/// <summary>
	/// A sprite key looked up in DB.parts and drawn under the parts by DrawBottomLayer. Some
	/// specific keys also add a glow or a vertical offset.
	/// </summary>
	public string chassisUnder = "chassis";

	/// <summary>
	/// A sprite key drawn over the parts by DrawTopLayer. Null draws nothing.
	/// </summary>
	public string chassisOver;

	/// <summary>
	/// The world grid column of parts[0]. GetPartAtWorldX subtracts it, and xLerped eases toward it
	/// for drawing.
	/// </summary>
	public int x;

	public int shieldMaxBase = 5;

	/// <summary>
	/// DirectHullDamage floors this at 0, and Heal caps it at hullMax.
	/// </summary>
	public int hull;

	public int hullMax;

	/// <summary>
	/// Heat at or above this value flags an overheat visual in Set, queues AOverheat in
	/// OnAfterTurn, and marks the heat box as urgent in the status row.
	/// </summary>
	public int heatTrigger = 3;

	public int overheatDamage = 1;

	/// <summary>
	/// Set raises any heat value below this up to it.
	/// </summary>
	public int heatMin;

	/// <summary>
	/// Null while the ship is alive. Update sets it to 0 once hull reaches 0, then grows it each
	/// frame by dt × GetDeathProgressRate.
	/// </summary>
	public double? deathProgress = null;

	/// <summary>
	/// Null means no escape is in progress. Nullable arithmetic then lifts the offset to null,
	/// which EscapeOffsetPixels turns into 0.
	/// </summary>
	public double? escapeTimer = null;

	public bool isPlayerShip = false;

	/// <summary>
	/// Never holds a zero value, because _Set removes the entry instead.
	/// </summary>
	public Dictionary<Status, int> statusEffects = new Dictionary<Status, int>();

	/// <summary>
	/// Seconds left on each status's border flash. PulseStatus writes it and Update counts it down.
	/// </summary>
	public Dictionary<Status, double> statusEffectPulses = new Dictionary<Status, double>();

	/// <summary>
	/// Flags that DoParticles consumes, turning each into a one-time effect on the next draw.
	/// </summary>
	public HashSet<Ship.MiscEffects> pendingEffects = new HashSet<Ship.MiscEffects>();

	/// <summary>
	/// Statuses whose one-shot burst is still owed. RenderStatusRow removes a status only when it
	/// actually draws that status's box.
	/// </summary>
	public HashSet<Status> pendingOneShotStatusAnimations = new HashSet<Status>();

	public const double GHOST_HP_DURATION = 1.0;

	/// <summary>
	/// Ghost values mark recent losses (or gains, when ghostHull is negative) so the health bar can
	/// tint those chunks. Update zeroes all three once ghostHpTimer runs out.
	/// </summary>
	public int ghostHull;

	public int ghostShield;

	public int ghostTempShield;

	public double ghostHpTimer;

	/// <summary>
	/// Set to SHIELD_OVERLAY_PULSE_DURATION when the player ship loses shield; Update decays it to
	/// 0.
	/// </summary>
	public double shieldOverlayPulse = 0.0;

	public const double SHIELD_OVERLAY_PULSE_DURATION = 1.0;

	/// <summary>
	/// A fractional grid position that follows x. Multiplying it by 16 gives pixels in GetX and
	/// GetShipRect.
	/// </summary>
	public double xLerped = 0.0;

	/// <summary>
	/// Hits add to this and Update drains it at 3 per second. GetX uses only its sign, to switch a
	/// one-pixel jitter on or off.
	/// </summary>
	public double shake = 0.0;

	public AI ai;

	[JsonIgnore]
	public double pendingSparkParticles;

	[JsonIgnore]
	public double pendingHealParticles;

	[JsonIgnore]
	public double pendingMaxHullParticles;

	[JsonIgnore]
	public double pendingFrienemyParticles;

	[JsonIgnore]
	public bool DEBUG_DIE_FASTER;

	[JsonIgnore]
	private List<KeyValuePair<Status, int>> _statusListCache = new List<KeyValuePair<Status, int>>(16);

	public const double STATUS_CHANGE_PULSE_DURATION = 0.25;

	public const double NORMAL_DEATH_DURATION = 3.0;

	public const double COBALT_DEATH_DURATION = 5.0;

	public const double FINALE_DEATH_DURATION = 18.0;

	public const double THREATENED_BAR_FLASH_HZ = 1.5;

	public string GetName()
	{
		// Delegates to the static overload so the key-to-name lookup lives in one place.
		return Ship.GetName(this.key);
	}

	public static string GetName(string key)
	{
		return Loc.T("ship." + key + ".name");
	}

	public string GetGlossaryKey()
	{
		return "ship." + this.key + ".desc";
	}

	/// <summary>
	/// Counts parts of the given type. Inactive parts are skipped unless includeInactiveParts is
	/// true.
	/// </summary>
	public int GetPartTypeCount(PType ptype, bool includeInactiveParts = false)
	{
		int num = 0;
		foreach (Part part in this.parts)
		{
			if (part.type == ptype && (part.active || includeInactiveParts))
			{
				num++;
			}
		}
		return num;
	}

	public double EscapeOffsetPixels()
	{
		// Gives the distance travelled under a constant 200 px/s² acceleration: 0.5·t²·200.
		// Example: escapeTimer 1.0 gives 100 px, and 2.0 gives 400 px.
		double? offset = 0.5 * this.escapeTimer * this.escapeTimer * 200.0;
		return offset.GetValueOrDefault();
	}

	public void PulseStatus(Status status)
	{
		// Update counts it down and drops the entry once it goes below zero.
		this.statusEffectPulses[status] = STATUS_CHANGE_PULSE_DURATION;
		// Also queues the status's one-shot particle burst, which RenderStatusRow fires the next
		// time it draws that status.
		this.pendingOneShotStatusAnimations.Add(status);
	}

	public int Get(Status name)
	{
		// A missing entry returns 0, so "absent" and "zero" are the same value everywhere in this
		// class.
		int ret;
		if (!this.statusEffects.TryGetValue(name, out ret))
		{
			return 0;
		}
		return ret;
	}

	public int GetMaxShield()
	{
		// maxShield can be negative and is added to the base. The result is floored at 0. Example:
		// base 5 with maxShield −7 gives −2, which becomes 0.
		int ret = this.shieldMaxBase + this.Get(Status.maxShield);
		if (ret < 0)
		{
			ret = 0;
		}
		return ret;
	}

	public int GetMaxShard()
	{
		// Same rule as GetMaxShield, using shardMaxBase and the maxShard status.
		int ret = this.shardMaxBase + this.Get(Status.maxShard);
		if (ret < 0)
		{
			ret = 0;
		}
		return ret;
	}

	public void Add(Status status, int n = 1)
	{
		// Goes through Set, so every clamp and pairing rule applies. Example: Add(status, −1) on a
		// value of 1 removes the entry.
		this.Set(status, this.Get(status) + n);
	}

	public void Set(Status status, int n = 1)
	{
		// autododgeLeft and autododgeRight are kept exclusive: setting one folds the other's
		// amount into n and clears it. Example: with right = 2, Set(left, 1) leaves left = 3 and
		// removes right.
		if (status == Status.autododgeLeft && this.Get(Status.autododgeRight) > 0)
		{
			n += this.Get(Status.autododgeRight);
			this._Set(Status.autododgeRight, 0);
		}
		if (status == Status.autododgeRight && this.Get(Status.autododgeLeft) > 0)
		{
			n += this.Get(Status.autododgeLeft);
			this._Set(Status.autododgeLeft, 0);
		}
		// drawNextTurn and drawLessNextTurn cancel each other, leaving at most one of them
		// positive. Example: with drawNextTurn = 3, Set(drawLessNextTurn, 5) gives a net of −2, so
		// drawNextTurn is cleared and drawLessNextTurn becomes 2. These early returns skip the
		// clamps and PulseStatus below.
		if (status == Status.drawLessNextTurn && this.Get(Status.drawNextTurn) > 0)
		{
			int drawNet = this.Get(Status.drawNextTurn) - n;
			this._Set(Status.drawNextTurn, Math.Max(drawNet, 0));
			this._Set(Status.drawLessNextTurn, Math.Max(drawNet * -1, 0));
			return;
		}
		// This is the reverse direction: n is the new draw bonus, and the existing penalty is
		// subtracted from it.
		if (status == Status.drawNextTurn && this.Get(Status.drawLessNextTurn) > 0)
		{
			int drawNet = n - this.Get(Status.drawLessNextTurn);
			this._Set(Status.drawNextTurn, Math.Max(drawNet, 0));
			this._Set(Status.drawLessNextTurn, Math.Max(drawNet * -1, 0));
			return;
		}
		// energyNextTurn and energyLessNextTurn cancel in the same way as the draw pair, also
		// returning early without a pulse.
		if (status == Status.energyLessNextTurn && this.Get(Status.energyNextTurn) > 0)
		{
			int energyNet = this.Get(Status.energyNextTurn) - n;
			this._Set(Status.energyNextTurn, Math.Max(energyNet, 0));
			this._Set(Status.energyLessNextTurn, Math.Max(energyNet * -1, 0));
			return;
		}
		if (status == Status.energyNextTurn && this.Get(Status.energyLessNextTurn) > 0)
		{
			int energyNet = n - this.Get(Status.energyLessNextTurn);
			this._Set(Status.energyNextTurn, Math.Max(energyNet, 0));
			this._Set(Status.energyLessNextTurn, Math.Max(energyNet * -1, 0));
			return;
		}
		if (status == Status.shield)
		{
			// Shield and shard are capped at their current maximums. Evade is capped only when
			// evadeMax is set.
			n = Math.Min(n, this.GetMaxShield());
		}
		if (status == Status.evade && this.evadeMax.HasValue)
		{
			n = Math.Min(n, this.evadeMax.Value);
		}
		if (status == Status.shard)
		{
			n = Math.Min(n, this.GetMaxShard());
		}
		if (status == Status.heat)
		{
			// Heat is raised to heatMin first, so a value clamped up to heatMin can still reach
			// heatTrigger and flag an overheat.
			n = Math.Max(n, this.heatMin);
		}
		if (status == Status.heat && n >= this.heatTrigger)
		{
			this.pendingEffects.Add(Ship.MiscEffects.Overheat);
		}
		// Only maxShield and heat may go negative. Every other status is floored at 0, and a
		// resulting 0 removes the entry.
		if (!this.CanBeNegative(status))
		{
			n = Math.Max(n, 0);
		}
		this._Set(status, n);
		// Shield is re-clamped after every change because a lower maxShield can shrink the cap
		// below the current shield. Example: base 5 and shield 5, then Set(maxShield, −2) makes
		// the cap 3, so shield drops to 3.
		int shield = this.Get(Status.shield);
		int maxShield = this.GetMaxShield();
		if (shield > maxShield)
		{
			this._Set(Status.shield, maxShield);
		}
		this.PulseStatus(status);
	}

	private void _Set(Status status, int n)
	{
		// Writes the value with no rules applied. Zero deletes the entry so statusEffects only
		// ever lists active statuses.
		if (n == 0)
		{
			this.statusEffects.Remove(status);
			return;
		}
		this.statusEffects[status] = n;
	}

	private bool CanBeNegative(Status status)
	{
		return status == Status.maxShield || status == Status.heat;
	}

	public Part GetPartAtLocalX(int localX)
	{
		// Returns null for any column outside the part list.
		if (localX < 0 || localX >= this.parts.Count)
		{
			return null;
		}
		return this.parts[localX];
	}

	public Part GetPartAtWorldX(int worldX)
	{
		// Converts a world column to a local index by subtracting x. Example: x = 3 and worldX = 5
		// gives parts[2].
		return this.GetPartAtLocalX(worldX - this.x);
	}

	public bool HasNonEmptyPartAtWorldX(int worldX)
	{
		Part part = this.GetPartAtWorldX(worldX);
		if (part == null)
		{
			return false;
		}
		return part.type != PType.empty;
	}

	/// <summary>
	/// Returns the index of the first missiles part, or −1 when the ship has none.
	/// </summary>
	public int GetStatusOrigin()
	{
		return this.parts.FindIndex((Part p) => p.type == PType.missiles);
	}

	public void ResetAfterCombat()
	{
		// Clears statuses, status pulses and pending status animations. Hull and parts are left
		// unchanged.
		this.statusEffects.Clear();
		this.statusEffectPulses.Clear();
		this.pendingOneShotStatusAnimations.Clear();
	}

	/// <summary>
	/// Each rate is the reciprocal of a death duration constant. 1/3 reaches 1.0 in
	/// NORMAL_DEATH_DURATION (3 s), 0.2 in COBALT_DEATH_DURATION (5 s), and 3/54 = 1/18 in
	/// FINALE_DEATH_DURATION (18 s).
	/// </summary>
	public double GetDeathProgressRate()
	{
		if (this.ai is FinaleFrienemy)
		{
			return 3.0 / 54.0;
		}
		if (!(this.ai?.HasCoolerExplosion() ?? false))
		{
			return 1.0 / 3.0;
		}
		return 0.2;
	}

	/// <summary>
	/// Runs once per frame to advance animation timers, start and advance death, and expire status
	/// pulses.
	/// </summary>
	public void Update(G g, bool enableParticles = false)
	{
		this.xLerped = Mutil.SnapLerp(this.xLerped, (double)this.x, 25.0, g.dt);
		this.shieldOverlayPulse = Math.Max(0.0, this.shieldOverlayPulse - g.dt);
		this.shake -= g.dt * 3.0;
		if (this.shake < 0.0)
		{
			this.shake = 0.0;
		}
		// Ghost values persist only until ghostHpTimer runs out. Each new hit or heal resets the
		// timer to GHOST_HP_DURATION.
		this.ghostHpTimer -= g.dt;
		if (this.ghostHpTimer <= 0.0)
		{
			this.ghostHpTimer = 0.0;
			this.ghostHull = 0;
			this.ghostShield = 0;
			this.ghostTempShield = 0;
		}
		// Death starts once, only while the route is not NewRunOptions. Ships whose AI has a
		// cooler explosion skip the normal burst; DrawTopEffects draws their singularity instead.
		if (this.hull <= 0 && !this.deathProgress.HasValue && !(g.state.route is NewRunOptions))
		{
			this.deathProgress = new double?(0.0);
			if (!(this.ai?.HasCoolerExplosion() ?? false))
			{
				ParticleBursts.ShipExplosion(g.state, this.GetShipRect());
			}
		}
		if (this.deathProgress.HasValue)
		{
			double doneAmount = this.deathProgress.Value;
			this.deathProgress += g.dt * this.GetDeathProgressRate() * (double)(this.DEBUG_DIE_FASTER ? 2 : 1);
			// The screen-damage effect fires for the player ship each time the integer part of
			// deathProgress changes, which is about once per death-duration unit.
			if (enableParticles && this.isPlayerShip && (int)doneAmount != (int)this.deathProgress.Value)
			{
				PlayerScreenDamage.OneShot();
			}
		}
		// The keys are copied first so entries can be decremented and removed while the loop runs.
		foreach (Status status in this.statusEffectPulses.Keys.ToList<Status>())
		{
			this.statusEffectPulses[status] -= g.dt;
			if (this.statusEffectPulses[status] < 0.0)
			{
				this.statusEffectPulses.Remove(status);
			}
		}
		foreach (Part part in this.parts)
		{
			// Part pulses decay at 2 per second. DrawTopLayer uses the pulse to shift the part's
			// sprite.
			part.pulse = Math.Max(0.0, part.pulse - g.dt * 2.0);
		}
	}

	public void Heal(int amount)
	{
		// Queues 20 heal particles per call, even when the ship is already at full hull.
		this.pendingHealParticles += 20.0;
		// Heals only up to the missing hull and records the heal as negative ghostHull so
		// RenderHealthBar tints those chunks. Example: 7/10 hull with Heal(5) gives num = 3, hull
		// 10, and ghostHull −3 (starting from 0).
		int num = Math.Min(this.hullMax - this.hull, amount);
		this.hull += num;
		this.ghostHpTimer = GHOST_HP_DURATION;
		this.ghostHull -= num;
		if (this.hull > this.hullMax)
		{
			this.hull = this.hullMax;
		}
	}

	public void DirectHullDamage(State s, Combat c, int amt)
	{
		// Nothing happens to an already destroyed ship, to zero or negative amounts, or while
		// perfectShield is active.
		if (this.hull <= 0)
		{
			return;
		}
		if (amt <= 0)
		{
			return;
		}
		if (this.Get(Status.perfectShield) > 0)
		{
			return;
		}
		if (this.isPlayerShip)
		{
			// Player artifacts are notified before hull changes, with the requested amount rather
			// than the amount actually lost after clamping.
			foreach (Artifact artifact in s.EnumerateAllArtifacts())
			{
				artifact.OnPlayerLoseHull(s, c, amt);
			}
		}
		s.storyVars.damageHasBeenDealt = true;
		if (this.isPlayerShip)
		{
			PlayerScreenDamage.OneShot();
		}
		this.ghostHull += amt;
		this.ghostHpTimer = GHOST_HP_DURATION;
		this.hull -= amt;
		if (this.hull <= 0)
		{
			this.hull = 0;
		}
		// Each survive stack turns one lethal hit into 1 remaining hull, and the AI is told
		// through OnSurvived.
		if (this.Get(Status.survive) > 0 && this.hull == 0)
		{
			this.Add(Status.survive, -1);
			this.hull = 1;
			this.ai?.OnSurvived(s, c);
		}
		// Statistics are split by identity with s.ship rather than by isPlayerShip. Damage to the
		// player returns early, so the enemy counters are not touched.
		if (this == s.ship)
		{
			s.storyVars.damageDealtToPlayerThisTurn += amt;
			s.storyVars.hullDamageTakenThisRun += amt;
			return;
		}
		s.storyVars.damageDealtToEnemyThisTurn += amt;
		s.storyVars.damageDealtToEnemyThisAction += amt;
	}

	/// <summary>
	/// Returns what the hit touched so callers can react. worldSpaceAgnostic applies the damage
	/// without looking up a part, so part modifiers are skipped.
	/// </summary>
	public DamageDone NormalDamage(State s, Combat c, int incomingDamage, int worldGridX, bool piercing = false, bool worldSpaceAgnostic = false)
	{
		// Artifacts fire before the grid check, so they run even when the shot misses every part.
		if (this.isPlayerShip)
		{
			foreach (Artifact artifact in s.EnumerateAllArtifacts())
			{
				artifact.OnPlayerTakeNormalDamage(s, c);
			}
		}
		Part partAtWorldX = this.GetPartAtWorldX(worldGridX);
		// A column with no part is a miss and returns a default DamageDone with no damage applied.
		if (partAtWorldX == null && !worldSpaceAgnostic)
		{
			return new DamageDone();
		}
		int num = incomingDamage;
		if (partAtWorldX != null && !worldSpaceAgnostic)
		{
			num = this.ModifyDamageDueToParts(s, c, incomingDamage, worldGridX, partAtWorldX, piercing);
		}
		int modifiedDamage = num;
		// Any hit that still deals damage after part modifiers adds shake, and hits over 4 add a
		// second point.
		if (num > 0)
		{
			this.shake += 1.0;
		}
		if (num > 4)
		{
			this.shake += 1.0;
		}
		int shieldLoss = 0;
		int tempShieldLoss = 0;
		// Temp shield absorbs first, then shield, and the remainder reaches the hull. Example: 5
		// damage against 2 temp and 2 shield leaves both at 0 and sends 1 to the hull. Piercing
		// damage skips both shields.
		if (!piercing)
		{
			int tempShield = this.Get(Status.tempShield);
			tempShieldLoss = ((num > tempShield) ? tempShield : num);
			tempShield -= tempShieldLoss;
			// Goes through Set, so a temp shield reduced to 0 is removed from the dictionary.
			this.Set(Status.tempShield, tempShield);
			num -= tempShieldLoss;
			int shield = this.Get(Status.shield);
			shieldLoss = ((num > shield) ? shield : num);
			shield -= shieldLoss;
			this.Set(Status.shield, shield);
			num -= shieldLoss;
			this.ghostShield += shieldLoss;
			this.ghostTempShield += tempShieldLoss;
			this.ghostHpTimer = GHOST_HP_DURATION;
		}
		int hullLoss = num;
		this.DirectHullDamage(s, c, hullLoss);
		// Screen shake, rumble and the shield overlay apply only to the player ship. Rumble is 1.0
		// if hull was lost, otherwise 0.5.
		if (this == s.ship)
		{
			double rumble = 0.5;
			if (shieldLoss > 0 || tempShieldLoss > 0)
			{
				this.shieldOverlayPulse = SHIELD_OVERLAY_PULSE_DURATION;
			}
			if (hullLoss > 0)
			{
				rumble = 1.0;
			}
			s.AddShake(1.0);
			Input.Rumble(rumble);
			if (hullLoss > 4)
			{
				s.AddShake(1.0);
			}
		}
		// These flags are read after the shields were reduced. wasShielded means shield remains
		// after this hit; poppedShield means this hit removed the last of it.
		bool wasShielded = this.Get(Status.shield) > 0 || this.Get(Status.tempShield) > 0;
		bool isUnshielded = this.Get(Status.shield) == 0 && this.Get(Status.tempShield) == 0;
		bool hitHull = hullLoss > 0;
		bool hitShieldFromWhileShielded = wasShielded && modifiedDamage == 0;
		bool hitHullFromUnshielded = isUnshielded && modifiedDamage == 0;
		bool poppedShield = isUnshielded && (shieldLoss > 0 || tempShieldLoss > 0);
		if (this.ai != null)
		{
			// The AI receives the local column that was hit.
			this.ai.AfterWasHit(s, c, this, worldGridX - this.x);
		}
		return new DamageDone
		{
			hitShield = (wasShielded || hitShieldFromWhileShielded),
			hitHull = (hitHull || hitHullFromUnshielded),
			hullAmt = hullLoss,
			poppedShield = poppedShield
		};
	}

	/// <summary>
	/// Records armor statistics, then applies the part's modifier. Example with 3 damage: none
	/// gives 3, armor gives 2 (piercing keeps 3), weak gives 4, brittle gives 6. An invincible part
	/// overrides every modifier to 0.
	/// </summary>
	private int ModifyDamageDueToParts(State s, Combat c, int incomingDamage, int worldGridX, Part part, bool piercing = false)
	{
		if (part.GetDamageModifier() == PDamMod.armor && incomingDamage >= 1 && !piercing)
		{
			if (this.isPlayerShip)
			{
				s.storyVars.damageBlockedByPlayerArmorThisTurn++;
			}
			else
			{
				s.storyVars.damageBlockedByEnemyArmorThisTurn++;
			}
		}
		if (part.GetDamageModifier() == PDamMod.armor && incomingDamage >= 1 && piercing && !this.isPlayerShip)
		{
			s.storyVars.playerJustPiercedEnemyArmor = true;
		}
		incomingDamage = part.GetDamageModifier() switch
		{
			PDamMod.none => incomingDamage, 
			PDamMod.armor => piercing ? incomingDamage : ((incomingDamage >= 1) ? (incomingDamage - 1) : 0), 
			PDamMod.weak => incomingDamage + 1, 
			PDamMod.brittle => incomingDamage * 2
		};
		if (part.invincible)
		{
			incomingDamage = 0;
		}
		// Any hit reveals a brittle part, so RenderPartUI starts showing its brittle icon and
		// tooltip.
		part.brittleIsHidden = false;
		return incomingDamage;
	}

	public Rect GetShipRect()
	{
		// The rectangle starts at xLerped × 16, spans 16 px per part, and runs vertically from the
		// cannon position to the back position.
		return new Rect(this.xLerped * 16.0, FxPositions.Cannon(0, this.isPlayerShip).y, (double)(16 * this.parts.Count), FxPositions.Back(0, this.isPlayerShip).y - FxPositions.Cannon(0, this.isPlayerShip).y).round();
	}

	/// <summary>
	/// While timeStop is active, the only upkeep in this branch is one timeStop decrement; the
	/// temporary statuses below are kept instead of cleared.
	/// </summary>
	public void OnBeginTurn(State s, Combat c)
	{
		if (this.Get(Status.timeStop) > 0)
		{
			c.QueueImmediate(new AStatus
			{
				status = Status.timeStop,
				statusAmount = -1,
				targetPlayer = this.isPlayerShip
			});
		}
		else
		{
			if (this.Get(Status.stunCharge) > 0)
			{
				this.Set(Status.stunCharge, 0);
			}
			if (this.Get(Status.tempShield) > 0)
			{
				this.Set(Status.tempShield, 0);
			}
			if (this.Get(Status.tempPayback) > 0)
			{
				this.Set(Status.tempPayback, 0);
			}
			if (this.Get(Status.autododgeLeft) > 0)
			{
				this.Set(Status.autododgeLeft, 0);
			}
			if (this.Get(Status.autododgeRight) > 0)
			{
				this.Set(Status.autododgeRight, 0);
			}
			if (this.Get(Status.perfectShield) > 0)
			{
				c.QueueImmediate(new AStatus
				{
					targetPlayer = true,
					status = Status.perfectShield,
					statusAmount = -1
				});
			}
		}
		// Everything from here on runs whether or not time is stopped.
		if (this.Get(Status.loseEvadeNextTurn) > 0)
		{
			this.Set(Status.evade, 0);
			this.Set(Status.loseEvadeNextTurn, 0);
		}
		if (this.Get(Status.rockFactory) > 0)
		{
			// Queues one asteroid spawn per rockFactory stack.
			for (int i = 0; i < this.Get(Status.rockFactory); i++)
			{
				c.QueueImmediate(new ASpawn
				{
					thing = new Asteroid
					{
						yAnimation = 0.0
					}
				});
			}
		}
		if (this.Get(Status.ace) > 0)
		{
			c.QueueImmediate(new AStatus
			{
				status = Status.evade,
				statusAmount = this.Get(Status.ace),
				targetPlayer = this.isPlayerShip
			});
		}
		if (this.Get(Status.stunSource) > 0)
		{
			c.QueueImmediate(new AStatus
			{
				status = Status.stunCharge,
				statusAmount = this.Get(Status.stunSource),
				targetPlayer = this.isPlayerShip
			});
		}
		if (this.Get(Status.quarry) > 0)
		{
			c.QueueImmediate(new AStatus
			{
				status = Status.shard,
				statusAmount = this.Get(Status.quarry),
				targetPlayer = this.isPlayerShip
			});
		}
		// Adds one ChipShot to the hand per endlessMagazine stack. It uses Queue, unlike the
		// QueueImmediate calls around it.
		if (this.Get(Status.endlessMagazine) > 0)
		{
			int ammoArrayNumber = this.Get(Status.endlessMagazine);
			for (int j = 0; j < ammoArrayNumber; j++)
			{
				c.Queue(new AAddCard
				{
					card = new ChipShot(),
					destination = CardDestination.Hand
				});
			}
		}
		if (this.Get(Status.reflexiveCoating) > 0)
		{
			// Clears every armor damage override on the ship's parts.
			foreach (Part part in this.parts)
			{
				PDamMod? overrideOrig = part.damageModifierOverrideWhileActive;
				if (overrideOrig == PDamMod.armor)
				{
					part.damageModifierOverrideWhileActive = null;
				}
			}
		}
		// Converts up to mitosis shield into twice as much temp shield. Example: mitosis 3 with
		// shield 2 removes 2 shield and queues +4 temp shield. The temp shield cleared earlier in
		// this call does not erase it, because it is only queued.
		int mitosisAmount = this.Get(Status.mitosis);
		if (mitosisAmount > this.Get(Status.shield))
		{
			mitosisAmount = this.Get(Status.shield);
		}
		if (mitosisAmount > 0)
		{
			this.Add(Status.shield, -mitosisAmount);
			c.QueueImmediate(new AStatus
			{
				status = Status.tempShield,
				statusAmount = 2 * mitosisAmount,
				targetPlayer = this.isPlayerShip
			});
		}
		// Ghost hit markers are cleared at the start of each turn.
		this.ghostHull = (this.ghostShield = (this.ghostTempShield = 0));
		this.ghostHpTimer = 0.0;
	}

	public void OnAfterTurn(State s, Combat c)
	{
		// timeStop freezes the countdown of these statuses but not the corrode and heat checks
		// below.
		if (this.Get(Status.timeStop) <= 0)
		{
			if (this.Get(Status.overdrive) > 0)
			{
				c.QueueImmediate(new AStatus
				{
					status = Status.overdrive,
					statusAmount = -1,
					targetPlayer = this.isPlayerShip
				});
			}
			if (this.Get(Status.temporaryCheap) > 0)
			{
				c.QueueImmediate(new AStatus
				{
					status = Status.temporaryCheap,
					statusAmount = -1,
					targetPlayer = this.isPlayerShip
				});
			}
			if (this.Get(Status.libra) > 0)
			{
				c.QueueImmediate(new AStatus
				{
					status = Status.libra,
					statusAmount = -1,
					targetPlayer = this.isPlayerShip
				});
			}
			if (this.Get(Status.autopilot) > 0)
			{
				this.Set(Status.autopilot, 0);
			}
			if (this.Get(Status.hermes) > 0)
			{
				this.Set(Status.hermes, 0);
			}
			if (this.Get(Status.backwardsMissiles) > 0)
			{
				c.QueueImmediate(new AStatus
				{
					status = Status.backwardsMissiles,
					statusAmount = -1,
					targetPlayer = this.isPlayerShip
				});
			}
			if (this.Get(Status.engineStall) > 0)
			{
				this.Set(Status.engineStall, 0);
			}
			if (this.Get(Status.lockdown) > 0)
			{
				c.Queue(new AStatus
				{
					status = Status.lockdown,
					statusAmount = -1,
					targetPlayer = this.isPlayerShip
				});
			}
		}
		if (this.Get(Status.corrode) != 0)
		{
			c.QueueImmediate(new ACorrodeDamage
			{
				targetPlayer = this.isPlayerShip
			});
		}
		// Overheat is checked again at the end of turn and queues AOverheat each time heat is
		// still at or above heatTrigger.
		if (this.Get(Status.heat) >= this.heatTrigger)
		{
			c.QueueImmediate(new List<CardAction>
			{
				new AOverheat
				{
					targetPlayer = this.isPlayerShip
				}
			});
		}
	}

	/// <summary>
	/// Draws particles and both layers in one call. DrawShipUnder and DrawShipOver split the same
	/// work in two and also handle the hidden finale enemy and the top effects.
	/// </summary>
	public void DrawShip(G g, Vec v, Vec worldPos = default)
	{
		this.DoParticles(g, v, worldPos);
		if (this.GetShowHull())
		{
			this.DrawBottomLayer(g, v, worldPos);
		}
		if (this.GetShowHull())
		{
			this.DrawTopLayer(g, v, worldPos);
		}
		this.ResetHilights();
	}

	public void DrawShipUnder(G g, Vec v, Vec worldPos)
	{
		if (this.ai is FinaleFrienemy finaleFrienemy && finaleFrienemy.hideEnemy)
		{
			return;
		}
		this.DoParticles(g, v, worldPos);
		if (this.GetShowHull())
		{
			this.DrawBottomLayer(g, v, worldPos);
		}
	}

	public void DrawShipOver(G g, Vec v, Vec worldPos)
	{
		if (this.ai is FinaleFrienemy finaleFrienemy && finaleFrienemy.hideEnemy)
		{
			return;
		}
		if (this.GetShowHull())
		{
			this.DrawTopLayer(g, v, worldPos);
		}
		this.DrawTopEffects(g, v, worldPos);
		this.ResetHilights();
	}

	private bool GetShowHull()
	{
		// A destroyed ship is hidden unless its AI has a cooler explosion, which keeps the hull
		// visible during its singularity.
		if (this.ai?.HasCoolerExplosion() ?? false)
		{
			return true;
		}
		if (this.hull <= 0)
		{
			return false;
		}
		return true;
	}

	private void ResetHilights()
	{
		// Highlights are cleared after every draw, so they must be set again each frame before
		// drawing.
		foreach (Part part in this.parts)
		{
			part.hilight = false;
			part.hilightToggle = false;
		}
	}

	public Vec GetCombatCenter(G g)
	{
		// Gives the pixel x of the ship's middle, shifted one pixel left for the player. Example:
		// 5 parts put the center 40 px right of GetX.
		return new Vec((double)(this.GetX(g.state) + this.parts.Count * 16 / 2 + (this.isPlayerShip ? -1 : 0)), 0.0);
	}

	public Vec GetWorldPos(State s, Combat c)
	{
		if (this.isPlayerShip)
		{
			// The player sits at y 111 and the escape offset moves it down. The intro animation
			// uses c.introTimer.
			return new Vec((double)this.GetX(s), 111.0 + this.EscapeOffsetPixels() + Mutil.AnimHelper(c.introTimer, 300.0, 0.0, 1200.0, 0.0)).round();
		}
		else
		{
			// The enemy sits at y 19 and the escape offset moves it up. Without a warp-in
			// animation, the enemy is held 1200 px away while introTimer is below 0.25.
			return new Vec((double)this.GetX(s), 19.0 - this.EscapeOffsetPixels() + ((this.ai?.DoWarpInAnimation() ?? false) ? Mutil.AnimHelper(c.introTimer, -300.0, 0.0, 1200.0, 0.2) : ((c.introTimer < 0.25) ? 1200 : 0))).round();
		}
	}

	private void DrawTopEffects(G g, Vec v, Vec worldPos)
	{
		// For cooler-explosion deaths, screen shake, flash and singularity radius all grow with
		// deathProgress. The radius is 480 px per unit of progress.
		if ((this.ai?.HasCoolerExplosion() ?? false) && this.deathProgress.HasValue && this.hull <= 0)
		{
			Vec singularityCenter = v + worldPos + new Vec((double)(this.parts.Count * 16 / 2), 0.0);
			g.state.shake = 1.0 + this.deathProgress.Value;
			g.state.flash = Color.Lerp(Colors.black, new Color(0.2, 0.5, 1.0, 1.0).gain(5.0), this.deathProgress.Value);
			Vec vecToSky = new Vec(1.0, (double)(this.isPlayerShip ? 1 : -1)) * new Vec(0.0, 30.0);
			if (this.ai is FinaleFrienemy)
			{
				vecToSky = new Vec(0.0, 0.0);
			}
			BGTheCobalt.DrawSingularity(g, g.state.map.age, singularityCenter + vecToSky, 0.5, 0.0 + this.deathProgress.Value * 480.0, true, true);
		}
		TheCobaltV2 theCobalt = this.ai as TheCobaltV2;
		// A TheCobaltV2 AI with specialExplosion set drives the same singularity effect from that
		// value instead.
		if (theCobalt != null && theCobalt.specialExplosion.HasValue)
		{
			Vec singularityCenter2 = v + worldPos + new Vec((double)(this.parts.Count * 16 / 2), 0.0);
			g.state.shake = 1.0 + theCobalt.specialExplosion.Value;
			g.state.flash = Color.Lerp(Colors.black, new Color(2.0, 1.0, 1.0, 1.0), theCobalt.specialExplosion.Value);
			BGTheCobalt.DrawSingularity(g, g.state.map.age, singularityCenter2, 0.5, 0.0 + theCobalt.specialExplosion.Value * 480.0, true, true);
		}
	}

	private void DoParticles(G g, Vec v, Vec worldPos)
	{
		Vec shipCenter = worldPos + new Vec((double)(this.parts.Count * 16 / 2), 0.0);
		// The overheat flag set by Set is consumed here, so the overheat effect plays once per
		// flag.
		if (this.pendingEffects.Contains(Ship.MiscEffects.Overheat))
		{
			this.pendingEffects.Remove(Ship.MiscEffects.Overheat);
			EffectSpawner.ShipOverheating(g, this.GetShipRect());
			if (this.isPlayerShip)
			{
				g.state.flash += new Color(1.0, 0.3, 0.05, 1.0).gain(0.5);
			}
		}
		while (this.pendingHealParticles > 0.0)
		{
			// Speed scale is 0.3–1.0. Particles start 40× that direction from the center and move
			// at 50×.
			Vec vel = Mutil.RandVel().normalized() * (0.3f + Mutil.NextRand() * 0.7);
			PFX.screenSpaceAlpha.Add(new Particle
			{
				pos = v + shipCenter + vel * 40.0,
				vel = vel * 50.0,
				dragCoef = 5.0,
				dragVel = new Vec(0.0, -12.0),
				size = 2.0,
				delay = 0.08,
				lifetime = 0.5 + Mutil.NextRand() * 0.5,
				color = Colors.heal
			});
			this.pendingHealParticles -= 1.0;
		}
		while (this.pendingMaxHullParticles > 0.0)
		{
			Vec vel = Mutil.RandVel().normalized() * (0.3f + Mutil.NextRand() * 0.7);
			PFX.screenSpaceAlpha.Add(new Particle
			{
				pos = v + shipCenter + vel * 40.0,
				vel = vel * 50.0,
				dragCoef = 5.0,
				dragVel = new Vec(0.0, -12.0),
				size = 2.0,
				delay = 0.08,
				lifetime = 0.5 + Mutil.NextRand() * 0.5,
				color = new Color("d36aff")
			});
			this.pendingMaxHullParticles -= 1.0;
		}
		while (this.pendingFrienemyParticles > 0.0)
		{
			// Scatters points over a flattened area as wide as the ship; the vertical spread is a
			// third of the horizontal.
			Vec randVec = Mutil.RandVel() * new Vec(1.0, 0.3333) * 16.0 * (double)this.parts.Count / 2.0;
			PFX.combatAdd.Add(new Particle
			{
				pos = shipCenter + randVec,
				dragCoef = 5.0,
				dragVel = new Vec(0.0, -12.0),
				size = 2.0 + Mutil.NextRand() * 2.0,
				lifetime = 0.5 + Mutil.NextRand() * 0.5,
				color = new Color(4281459455u)
			});
			this.pendingFrienemyParticles -= 1.0;
		}
	}

	public void DrawBottomLayer(G g, Vec v, Vec worldPos)
	{
		Vec shipCenter = worldPos + new Vec((double)(this.parts.Count * 16 / 2), 0.0);
		// Casts a shadow when the combat background allows shadows and the AI is not a walking
		// StoneGuy. A TrainHeist AI always gets a shadow.
		if (((g.state.route is Combat c) && c.bg.ShipsCanCastShadows() && !((this.ai is StoneGuy) && (this.ai is StoneGuy stoneGuy) && stoneGuy.isWalking)) || this.ai is TrainHeist)
		{
			Vec shadowVec = shipCenter + new Vec(0.0, 24.0);
			Draw.Sprite(Spr.effects_ship_shadow, (double)((int)Math.Round(v.x + shadowVec.x)), (double)((int)Math.Round(v.y + shadowVec.y)), false, false, 0.0, null, new Vec?(new Vec(0.5, 0.5)), null, null, new Color?(Colors.shipShadow), null, null, null);
		}
		// num is the chassis sprite's vertical offset in pixels. It is applied upward for the
		// player and downward for the enemy.
		int num = 0;
		if (this.chassisUnder == "chassis_crystal")
		{
			Glow.Draw(v + shipCenter, new Vec(200.0, 128.0), new Color("2f2ffb"));
		}
		if (this.chassisUnder == "chassis_pirate_boss")
		{
			Glow.Draw(v + shipCenter, new Vec(200.0, 128.0), new Color("770022"));
		}
		if (this.chassisUnder == "chassis_cobalt" || this.chassisUnder == "chassis_cobalt_under_phase1")
		{
			num += 40;
			Glow.Draw(v + shipCenter, new Vec(200.0, 128.0), new Color("2f2ffb"));
		}
		if (this.chassisUnder == "chassis_cobalt_alt" || this.chassisUnder == "chassis_cobalt_cracked")
		{
			num += 25;
			Glow.Draw(v + shipCenter, new Vec(200.0, 128.0), new Color("2f2ffb"));
		}
		if (this.chassisUnder == "chassis_wizard")
		{
			num += 5;
			Glow.Draw(v + shipCenter, new Vec(100.0, 100.0), new Color("110055"));
		}
		if (this.chassisUnder == "chassis_shopkeep")
		{
			Glow.Draw(v + shipCenter, new Vec(200.0, 128.0), new Color("660066"));
		}
		if (this.ai is CrystalMiniboss)
		{
			num += 20;
			Glow.Draw(v + shipCenter, new Vec(160.0, 64.0), new Color("2f2ffb").gain(0.7));
		}
		if (this.ai is Z1BossFreeze)
		{
			Glow.Draw(v + shipCenter, new Vec(250.0, 80.0), new Color("2f2ffb").gain(0.7));
		}
		if (this.ai is Z2BossMechaPossum)
		{
			Glow.Draw(v + shipCenter, new Vec(250.0, 100.0), new Color("770022").gain(0.7));
		}
		if (this.ai is FinaleFrienemy)
		{
			Glow.Draw(v + shipCenter, new Vec(200.0, 200.0) * (0.8 + 0.1 * Math.Sin(g.state.time * 4.0)), new Color(4281282555u).gain(0.7));
			// Adds 20 particles per second, which DoParticles drains in the same draw call.
			this.pendingFrienemyParticles += g.dt * 20.0;
			if (this.chassisUnder == "chassisInfiniteVoidSpecial")
			{
				Draw.Sprite(DB.parts.GetOrNull(this.chassisUnder) ?? Spr.effects_flower_bg, v.x + shipCenter.x + (double)(this.isPlayerShip ? -1 : 0), v.y + shipCenter.y + (double)((this.isPlayerShip ? -1 : 1) * num), false, false, 0.0, null, new Vec?(new Vec(0.5, 0.0)), new Vec(100.0, 1.0) * (double)(this.isPlayerShip ? 1 : -1), null, null, null, null, null);
			}
		}
		if (this.chassisUnder != null)
		{
			// A negative scale mirrors the chassis for the enemy. An unknown key falls back to
			// Spr.effects_flower_bg.
			Draw.Sprite(DB.parts.GetOrNull(this.chassisUnder) ?? Spr.effects_flower_bg, v.x + shipCenter.x + (double)(this.isPlayerShip ? -1 : 0), v.y + shipCenter.y + (double)((this.isPlayerShip ? -1 : 1) * num), false, false, 0.0, null, new Vec?(new Vec(0.5, 0.0)), new Vec(1.0, 1.0) * (double)(this.isPlayerShip ? 1 : -1), null, null, null, null, null);
		}
		if (this.chassisOver != null && (this.chassisOver == "asteroidBossChassis" || this.chassisOver == "asteroidBossChassisPhase2"))
		{
			Glow.Draw(v + shipCenter + new Vec(0.0, -20.0), new Vec(140.0, 140.0), new Color("39004d"));
		}
	}

	public void DrawTopLayer(G g, Vec v, Vec worldPos)
	{
		Vec shipCenter = worldPos + new Vec((double)(this.parts.Count * 16 / 2), 0.0);
		for (int i = 0; i < this.parts.Count; i++)
		{
			Part part = this.parts[i];
			// xSwoose eases to 0 at 10 per second, sliding the part in from xSwoose × 16 px away.
			part.xSwoose = Mutil.MoveTowards(part.xSwoose, 0.0, g.dt * 10.0);
			// The enemy's part y offset is mirrored, with one extra pixel.
			Vec gridAndSwooseOffset = worldPos + new Vec((double)(i * 16) + part.offset.x + part.xSwoose * 16.0, -32.0 + (this.isPlayerShip ? part.offset.y : (1.0 + -part.offset.y)));
			Vec alt = v + gridAndSwooseOffset;
			if (part.skin?.Contains("crystal") ?? false)
			{
				// A bob of 1.45·sin rounded to an integer moves the part −1, 0 or 1 pixels. The
				// phase shifts by the part index so neighbouring parts do not move in step.
				alt.y += (double)((int)Math.Round(1.45 * Math.Sin(g.state.time * 8.0 + (double)i)));
			}
			if (part.skin?.Contains("dragon") ?? false)
			{
				alt.y += (double)((int)Math.Round(1.45 * Math.Sin(g.state.time * 8.0 + (double)i)));
			}
			if (part.skin?.Contains("tentacle") ?? false)
			{
				alt.y += (double)((int)Math.Round(1.45 * Math.Sin(g.state.time * 8.0 + (double)i)));
			}
			if (part.skin == "octoMouth" || part.skin == "octoMouthChargingOff")
			{
				alt.y += (double)((int)Math.Round(1.45 * Math.Sin(g.state.time * 8.0 + (double)i)));
			}
			if (part.skin == "octoMouthCharging")
			{
				// A charging mouth bobs six times faster (48 vs 8).
				alt.y += (double)((int)Math.Round(1.45 * Math.Sin(g.state.time * 48.0 + (double)i)));
			}
			// Highlights are drawn only while the route is a Combat in which the player can act.
			if (part.hilight && g.state.route is Combat tempCombat && tempCombat.PlayerCanAct(g.state))
			{
				Draw.Sprite(Spr.parts_hilight, (double)((int)alt.x - 1), (double)((int)alt.y - 1), part.flip, !this.isPlayerShip, 0.0, null, null, null, null, null, BlendMode.Screen, null, null);
			}
			if (part.hilightToggle && g.state.route is Combat tempCombat2 && tempCombat2.PlayerCanAct(g.state))
			{
				Draw.Sprite(part.active ? Spr.parts_hilight_toggle_on : Spr.parts_hilight_toggle_off, (double)((int)alt.x - 1), (double)((int)alt.y - 1), part.flip, !this.isPlayerShip, 0.0, null, null, null, null, null, BlendMode.Screen, null, null);
			}
			// Active and inactive parts come from separate sprite tables. The key is the skin, or
			// the part type's key when there is no skin.
			Spr? spr = (part.active ? DB.parts : DB.partsOff).GetOrNull(part.skin ?? EnumExtensions.Key(part.type));
			if (this.ai != null)
			{
				this.ai.DrawUnderPart(g, this, i, alt);
			}
			double flickerShip = 1.0;
			if (part.skin == "scaffolding_ancient")
			{
				flickerShip = Mutil.RemapClamped(-1.0, 1.0, 0.6, 1.0, Math.Sin(g.state.time * 3.0));
			}
			// The pulse shifts the sprite by up to 6 px, down for the player and up for the enemy.
			Vec movingPartOffset = alt + new Vec(-1.0, -1.0 + (this.isPlayerShip ? 6.0 : -6.0) * part.pulse).round();
			if (spr == Spr.parts_cannon_drill)
			{
				// Cycles the drill frames at 12 per second of game time.
				spr = new Spr?(Ship.drillSprites.GetModulo((int)(g.state.time * 12.0)));
			}
			if (this.ai is FinaleFrienemy finaleFrienemy)
			{
				// Crossfades two part sprites on a 2-second cycle, staggered by 1.2 per part. In
				// the first half of the cycle the next sprite fades in (interpToSky 0→1); in the
				// second half the current sprite fades out (interpToSpawn 1→0).
				double offset = g.state.time * 0.5 + (double)i * 1.2;
				double interpToSpawn = Mutil.RemapClamped(0.5, 1.0, 1.0, 0.0, Mutil.Mod(offset, 1.0));
				double interpToSky = Mutil.RemapClamped(0.0, 0.5, 0.0, 1.0, Mutil.Mod(offset, 1.0));
				Color colStart = new Color(0.2 + 0.2 * Math.Sin(g.state.time + 0.0 + offset * 0.5), 0.5, 0.75 + 0.25 * Math.Sin(g.state.time + 1.5707963267948966 + offset * 0.5), 1.0);
				Draw.Sprite(finaleFrienemy.GetPart(part.type, (int)offset), movingPartOffset.x, movingPartOffset.y, part.flip, !this.isPlayerShip, 0.0, null, null, null, null, new Color?(colStart.fadeAlpha(flickerShip * interpToSpawn)), null, null, null);
				Draw.Sprite(finaleFrienemy.GetPart(part.type, (int)offset), movingPartOffset.x, movingPartOffset.y, part.flip, !this.isPlayerShip, 0.0, null, null, null, null, new Color?(colStart.gain(interpToSpawn * 2.0)), BlendMode.Screen, null, null);
				Draw.Sprite(finaleFrienemy.GetPart(part.type, (int)(offset + 1.0)), movingPartOffset.x, movingPartOffset.y, part.flip, !this.isPlayerShip, 0.0, null, null, null, null, new Color?(colStart.fadeAlpha(flickerShip * interpToSky)), null, null, null);
				Draw.Sprite(finaleFrienemy.GetPart(part.type, (int)(offset + 1.0)), movingPartOffset.x, movingPartOffset.y, part.flip, !this.isPlayerShip, 0.0, null, null, null, null, new Color?(colStart.gain(interpToSky * 2.0)), BlendMode.Screen, null, null);
			}
			else
			{
				Draw.Sprite(spr, movingPartOffset.x, movingPartOffset.y, part.flip, !this.isPlayerShip, 0.0, null, null, null, null, new Color?(new Color(1.0, 1.0, 1.0, flickerShip)), null, null, null);
			}
			if (part.intent != null)
			{
				if (part.skin?.Contains("octoMouthCharging") ?? false)
				{
					for (int j = 0; j < 1; j++)
					{
						Vec vec = Mutil.RandVel().normalized() * 25.0 * Mutil.NextRand();
						PFX.combatAdd.Add(new Particle
						{
							color = new Color(0.0, 1.0, 0.3, 1.0),
							pos = gridAndSwooseOffset + new Vec(7.5, 45.0) + vec,
							vel = vec * -5.0,
							lifetime = 0.5,
							size = 2.0 + Mutil.NextRand() * 1.0
						});
					}
				}
			}
			// The glow sits 12 px below part center on the player ship and 12 px above it on the
			// enemy.
			Vec glowPos = alt + new Vec(8.0, (double)(32 + 12 * (this.isPlayerShip ? -1 : 1)));
			if (part.skin == "cockpit_cicada")
			{
				Glow.Draw(glowPos, 50.0, new Color("551900"));
			}
			if (part.skin == "cockpit_cicada2")
			{
				Glow.Draw(glowPos, 50.0, new Color("085400"));
			}
			if (part.skin == "cockpit_cicada3")
			{
				Glow.Draw(glowPos, 50.0, new Color("68002b"));
			}
			if (part.skin == "cockpit_lawless" || part.skin == "cockpit_lawlessGiant")
			{
				Glow.Draw(glowPos, 50.0, new Color("550000"));
			}
			if (part.skin == "cockpit_knight" || (part.type == PType.cockpit && part.skin == null))
			{
				Glow.Draw(glowPos, 50.0, new Color("001b39"));
			}
			if (part.skin == "cockpit_bubble" || part.skin == "cockpit_gemini")
			{
				Glow.Draw(glowPos, 50.0, new Color("110055"));
			}
			if (part.skin == "cockpit_fish")
			{
				Glow.Draw(glowPos + new Vec(0.0, 16.0), 20.0, new Color("5effe9").gain(0.3));
			}
			if (part.skin == "cannon_possum")
			{
				Glow.Draw(glowPos + new Vec(0.0, 4.0), 40.0, new Color("770022").gain(0.9 + Math.Sin(g.state.time * 8.0) * 0.1));
			}
		}
		Vec singularityCenter = shipCenter;
		if (this.ai is FinaleFrienemy ffai && ffai.spawnAnimation > 0.0)
		{
			double r = 100.0 + 2.0 * Math.Sin(g.state.time * 60.0);
			// The radius stays full until spawnAnimation drops below 0.2, then shrinks to 0 as
			// spawnAnimation reaches 0.
			double interp = Mutil.RemapClamped(0.8, 1.0, 1.0, 0.0, 1.0 - ffai.spawnAnimation);
			r *= interp;
			BGTheCobalt.DrawSingularity(g, g.state.time, v + singularityCenter, 1.0, r, true, true);
			g.state.shake = 1.0;
		}
		if (this.chassisOver != null)
		{
			// Vertical offset for specific over-chassis sprites, using the same side-based sign as
			// DrawBottomLayer.
			int num = 0;
			if (this.chassisOver == "chassis_crystal_overgrowth")
			{
				num += 20;
			}
			if (this.chassisOver == "chassis_sand_covered")
			{
				num += 27;
			}
			if (this.chassisOver == "chassis_slotmachine")
			{
				num += 31;
			}
			if (this.chassisOver == "chassis_dragon_over")
			{
				num += 20;
			}
			if (this.chassisOver == "chassis_cobalt_over_phase1")
			{
				num += 40;
			}
			Draw.Sprite(DB.parts.GetOrNull(this.chassisOver), v.x + shipCenter.x, v.y + shipCenter.y + (double)((this.isPlayerShip ? -1 : 1) * num), false, false, 0.0, null, new Vec?(new Vec(0.5, 0.0)), new Vec(1.0, 1.0) * (double)(this.isPlayerShip ? 1 : -1), null, null, null, null, null);
		}
		if (this.chassisUnder == "chassis_cobalt_alt" || this.chassisUnder == "chassis_cobalt_cracked")
		{
			Glow.Draw(v + shipCenter + new Vec(0.0, (double)((this.isPlayerShip ? 1 : -1) * 30)), new Vec(200.0, 128.0), new Color("2f2ffb"));
		}
		if (this.chassisUnder == "chassis_frienemy")
		{
			Glow.Draw(v + shipCenter + new Vec(0.0, (double)((this.isPlayerShip ? 1 : -1) * 30)), new Vec(200.0, 128.0), new Color("2f2ffb"));
		}
	}

	public int GetX(State s)
	{
		// Gives the pixel x: round(xLerped × 16), plus a −1/0/1 jitter while shake is positive. At
		// shake 0, Math.Sign is 0 and the jitter disappears.
		return (int)Math.Round(Math.Sin(s.time * 60.0) * (double)Math.Sign(this.shake)) + (int)Math.Round(this.xLerped * 16.0);
	}

	public void RenderShipUI(G g, Vec v, string keyPrefix, bool positionSelf = true, bool isPreview = false, bool partsAreFocusable = true)
	{
		// The finale enemy shows no UI while hidden or spawning.
		if (this.ai is FinaleFrienemy finaleFrienemy && (finaleFrienemy.hideEnemy || finaleFrienemy.spawnAnimation > 0.0))
		{
			return;
		}
		int shipXZero = positionSelf ? this.GetX(g.state) : 0;
		// Half the ship's pixel width from its left edge. The health bar and status rows are
		// centered here.
		double shipEndX = (double)shipXZero + Math.Round((double)this.parts.Count / 2.0 * 16.0);
		// When partsAreFocusable is false, the parts box is pushed with that flag inverted.
		g.Push(null, new Rect(shipXZero, 0.0, 0.0, 0.0) + v, null, false, false, false, ReticleMode.Quad, null, null, null, null, 0, null, null, null, null, !partsAreFocusable);
		for (int i = 0; i < this.parts.Count; i++)
		{
			this.RenderPartUI(g, g.state.route as Combat, this.parts[i], i, keyPrefix, isPreview);
		}
		g.Pop();
		g.Push(null, new Rect(shipEndX, 0.0, 0.0, 0.0) + v, null, false, false, false, ReticleMode.Quad, null, null, null, null, 0, null, null, null, null, false);
		this.RenderHealthBar(g, isPreview, keyPrefix);
		if (!isPreview)
		{
			this.RenderStatuses(g, keyPrefix);
		}
		g.Pop();
	}

	private Ship.StatusPlan GetStatusSize(G g, Status status, int amount)
	{
		// Defaults to a number box. Evade switches to bars when the player ship (g.state.ship) has
		// evadeMax, and shard always uses bars against the player ship's max shard. Both checks
		// read the player ship for either side's row.
		Ship.StatusPlan spec = default(Ship.StatusPlan);
		spec.asText = true;
		spec.asBars = false;
		spec.barMax = 0;
		spec.txt = DB.IntStringCache(amount);
		spec.statusDef = DB.statuses[status];
		spec.barTickWidth = 2;
		spec.boxWidth = 0;
		if (g.state.ship.evadeMax != null && status == Status.evade)
		{
			spec.asText = false;
			spec.asBars = true;
			spec.barMax = g.state.ship.evadeMax.Value;
		}
		if (status == Status.shard)
		{
			spec.asText = false;
			spec.asBars = true;
			spec.barMax = g.state.ship.GetMaxShard();
		}
		if (spec.asText)
		{
			Rect r = Draw.Text(spec.txt, 0.0, 0.0, null, new Color?(spec.statusDef.isGood ? Colors.textBold : Colors.redd), null, null, null, null, true, null, null, null, null, null, true, 0.0, 1.0);
			// Number boxes are at least 20 px wide. Example: 4 px of text gives max(21, 21) − 1 =
			// 20.
			spec.boxWidth = Math.Max(21, (int)r.w + 17) - 1;
		}
		if (spec.asBars)
		{
			// Each bar tick is 2 px plus a 1 px gap. Example: barMax 3 gives 17 + 9 = 26 px.
			spec.boxWidth = 17 + spec.barMax * (spec.barTickWidth + 1);
		}
		return spec;
	}

	private void RenderStatuses(G g, string keyPrefix)
	{
		this._statusListCache.Clear();
		foreach (KeyValuePair<Status, int> pair in this.statusEffects)
		{
			// Shield and temp shield are left out because the health bar shows them.
			if (pair.Key != Status.shield && pair.Key != Status.tempShield)
			{
				this._statusListCache.Add(pair);
			}
		}
		// Statuses wrap into rows of 7.
		int statusPerRow = 7;
		for (int rowStart = 0; rowStart < this.statusEffects.Count; rowStart += statusPerRow)
		{
			this.RenderStatusRow(g, keyPrefix, this._statusListCache, rowStart / statusPerRow, rowStart, statusPerRow);
		}
	}

	private void RenderStatusRow(G g, string keyPrefix, List<KeyValuePair<Status, int>> asList, int rowOffset, int iFrom, int count)
	{
		// The first pass sums box widths so the row can be centered. The second pass draws the
		// boxes at those widths.
		int rowWidth = 0;
		for (int index = iFrom; index < iFrom + count && index < asList.Count; index++)
		{
			KeyValuePair<Status, int> entry = asList[index];
			Ship.StatusPlan entryPlan = this.GetStatusSize(g, entry.Key, entry.Value);
			rowWidth += entryPlan.boxWidth;
		}
		g.Push(null, new Rect((double)(-(rowWidth / 2)), (double)(this.isPlayerShip ? 12 : (-12)), 0.0, 0.0), null, false, false, false, ReticleMode.Quad, null, null, null, null, 0, null, null, null, null, false);
		int xOffset = 0;
		for (int i = iFrom; i < iFrom + count && i < asList.Count; i++)
		{
			KeyValuePair<Status, int> pair = asList[i];
			Ship.StatusPlan plan = this.GetStatusSize(g, pair.Key, pair.Value);
			string text = EnumExtensions.Key(pair.Key);
			// Each row is 12 px further from the ship: downward for the player, upward for the
			// enemy.
			Box box = g.Push(new UIKey?(new UIKey(UK.status, (int)pair.Key, keyPrefix)), new Rect((double)xOffset, (double)(rowOffset * (this.isPlayerShip ? 12 : (-12))) - 3.0, (double)plan.boxWidth, 13.0), null, false, false, false, ReticleMode.Quad, null, null, null, null, 0, null, null, null, null, false);
			Vec pos = box.rect.xy;
			xOffset += plan.boxWidth;
			g.tutorial.AttachToEnemyStatus(g, this, text, box);
			if (box.IsHover())
			{
				Vec right = pos + new Vec(box.rect.w + 1.0, 8.0);
				if (pair.Key == Status.maxShield && pair.Value < 0)
				{
					g.tooltips.Add(right, new TTGlossary("status.maxShieldLower", new object[]
					{
						"<c=boldPink>" + pair.Value * -1 + "</c>"
					}));
				}
				else if (pair.Key == Status.heat)
				{
					// The heat tooltip shows the player's heatTrigger, or 3 for an enemy ship.
					g.tooltips.Add(right, StatusMeta.GetTooltips(pair.Key, this.isPlayerShip ? g.state.ship.heatTrigger : 3));
				}
				else
				{
					g.tooltips.Add(right, StatusMeta.GetTooltips(pair.Key, pair.Value));
				}
				if (plan.statusDef.affectedByTimestop && this.Get(Status.timeStop) > 0)
				{
					g.tooltips.Add(right, new TTGlossary(plan.statusDef.isGood ? "statusMisc.timeStopImpactPos" : "statusMisc.timeStopImpactNeg"));
				}
			}
			Color statusBorderCol = plan.statusDef.border ?? Color.Lerp(Colors.statusBorderColor, plan.statusDef.color, 0.5);
			bool isFlashPulsing = this.statusEffectPulses.ContainsKey(pair.Key);
			if (g.state.route is Combat combat)
			{
				// Move and drone-move hover previews also flash the statuses that would affect the
				// move.
				if (combat.isHoveringMove > 0 && (pair.Key == Status.evade || pair.Key == Status.lockdown || pair.Key == Status.engineStall))
				{
					isFlashPulsing = true;
				}
				if (combat.isHoveringDroneMove > 0 && pair.Key == Status.droneShift)
				{
					isFlashPulsing = true;
				}
			}
			// The urgent flash is on for the first half of each second.
			bool isUrgentFlashingOn = g.state.time * 1.0 % 1.0 < 0.5;
			Color urgentFlashingColor = Colors.redd;
			bool urgent;
			switch (pair.Key)
			{
			case Status.heat:
				urgent = (pair.Value >= this.heatTrigger);
				break;
			case Status.autododgeLeft:
				urgent = true;
				break;
			case Status.autododgeRight:
				urgent = true;
				break;
			case Status.payback:
				urgent = true;
				break;
			case Status.tempPayback:
				urgent = true;
				break;
			default:
				urgent = false;
				break;
			}
			SpriteUtil.ThreeSlice(isFlashPulsing ? Spr.icons_status_border_white : Spr.icons_status_border, (int)pos.x, (int)pos.y, plan.boxWidth, 13, 20, 3, 3, (urgent && isUrgentFlashingOn) ? urgentFlashingColor : statusBorderCol);
			Vec posIcon = new Vec(pos.x + 3.0, pos.y + 2.0);
			Draw.Sprite(new Spr?(DB.statuses[pair.Key].icon), posIcon.x, posIcon.y, false, false, 0.0, null, null, null, null, null, null, null, null);
			if (plan.asText && plan.txt != null)
			{
				Draw.Text(plan.txt, pos.x + 13.0, pos.y + 4.0, null, new Color?(plan.statusDef.isGood ? Colors.textBold : Colors.redd), null, null, null, null, false, null, new Color?(Colors.black), null, null, null, true, 0.0, 1.0);
			}
			else
			{
				Color healthBarBarStatusColor = new Color("b2f2ff");
				for (int tick = 0; tick < plan.barMax; tick++)
				{
					// Ticks below the status value are drawn solid; the rest are faded to 30%.
					Draw.Rect(pos.x + 14.0 + (double)(tick * (plan.barTickWidth + 1)), pos.y + 4.0, (double)plan.barTickWidth, 5.0, new Color?((tick < pair.Value) ? healthBarBarStatusColor : healthBarBarStatusColor.fadeAlpha(0.3)), null, null, null);
				}
			}
			// The one-shot burst fires only for corrode and heat, and it plays at the status's
			// on-screen box.
			if (this.pendingOneShotStatusAnimations.Contains(pair.Key))
			{
				this.pendingOneShotStatusAnimations.Remove(pair.Key);
				if (pair.Key == Status.corrode)
				{
					ParticleBursts.Corrosion(new Vec(pos.x + 2.0, pos.y) + new Vec(4.0, 4.0));
				}
				else if (pair.Key == Status.heat)
				{
					ParticleBursts.Heat(new Vec(pos.x + 2.0, pos.y) + new Vec(4.0, 4.0));
				}
			}
			if (urgent && isUrgentFlashingOn)
			{
				Draw.Sprite(new Spr?(Spr.icons_heat_warning), posIcon.x - 1.0, posIcon.y - 1.0, false, false, 0.0, null, null, null, null, null, null, null, null);
			}
			g.Pop();
		}
		g.Pop();
	}

	public void RenderHealthBar(G g, bool isPreview, string keyPrefix)
	{
		int shield = this.Get(Status.shield);
		int tempShield = this.Get(Status.tempShield);
		int maxShield = this.GetMaxShield();
		// The bar's width unit count is hullMax plus maxShield. Temp shield and its ghost extend
		// the combined strip beyond that.
		int hullAndShieldMaxSum = this.hullMax + maxShield;
		int hullAndShieldSum = hullAndShieldMaxSum + (tempShield + this.ghostTempShield);
		int shipWidth = isPreview ? this.parts.Count : (this.parts.Count + 2);
		int shipWidthPixels = 16 * shipWidth;
		// Chunk width comes from the available width per unit, clamped to 2–4 and reduced by one
		// for the margin. Example: 3 parts (80 px), hullMax 10 and shield 5 gives 80 / 15 = 5 → 4
		// → 3 px.
		int chunkWidth = Mutil.Clamp(shipWidthPixels / hullAndShieldMaxSum, 2, 4) - 1;
		int chunkMargin = 1;
		int hullHeight = 5;
		int shardHeight = 3;
		Vec combinedBgSize = new Vec(hullAndShieldMaxSum * chunkWidth + (hullAndShieldMaxSum - 1) * chunkMargin + 2, shardHeight + 2);
		Vec combinedSize = new Vec(hullAndShieldSum * chunkWidth + (hullAndShieldSum - 1) * chunkMargin + 2, shardHeight + 2);
		Vec hullPlusBg = new Vec(this.hullMax * chunkWidth + (this.hullMax - 1) * chunkMargin + 2, hullHeight + 2);
		Vec pos = default(Vec);
		pos.x -= Math.Round(combinedBgSize.x / 2.0);
		Box healthBarBox = g.Push(new UIKey?(new UIKey(UK.healthBar, 0, keyPrefix)), new Rect(pos.x, pos.y, combinedSize.x, (double)(hullHeight + 3)), null, false, false, false, ReticleMode.Quad, null, null, null, null, 0, null, null, null, null, false);
		Vec barPos = healthBarBox.rect.xy;
		if (healthBarBox.IsHover())
		{
			string hullText = Loc.T("combat.healthbar.hull", "Hull: {0}/{1}", new object[]
			{
				this.hull,
				this.hullMax
			});
			string shieldText = Loc.T("combat.healthbar.shield", "Shield: {0}/{1}", new object[]
			{
				this.Get(Status.shield),
				this.GetMaxShield()
			});
			string tempShieldText = (this.Get(Status.tempShield) > 0) ? Loc.T("combat.healthbar.tempshield", "Temp shield: {0}", new object[]
			{
				this.Get(Status.tempShield)
			}) : null;
			string str = "<c=hurt>" + hullText + "</c>\n<c=healthBarShield>" + shieldText + "</c>";
			if (tempShieldText != null)
			{
				str = str + "\n<c=healthBarTempShield>" + tempShieldText + "</c>";
			}
			g.tooltips.Add(barPos + new Vec(0.0, (double)(hullHeight + 8)), new TTText(str));
		}
		Draw.Rect(barPos.x - 2.0, barPos.y - 2.0, combinedSize.x + 4.0, combinedSize.y + 4.0, new Color?(Colors.black.fadeAlpha(0.75)), null, null, null);
		// Two overlapping backgrounds are drawn because the hull section is taller (5 px) than the
		// shield strip (3 px).
		Draw.Rect(barPos.x - 2.0, barPos.y - 2.0, hullPlusBg.x + 4.0, hullPlusBg.y + 4.0, new Color?(Colors.black.fadeAlpha(0.75)), null, null, null);
		Draw.Rect(barPos.x - 1.0, barPos.y - 1.0, combinedSize.x + 2.0, combinedSize.y + 2.0, new Color?(Colors.healthBarBorder), null, null, null);
		Draw.Rect(barPos.x - 1.0, barPos.y - 1.0, hullPlusBg.x + 2.0, hullPlusBg.y + 2.0, new Color?(Colors.healthBarBorder), null, null, null);
		Draw.Rect(barPos.x, barPos.y, combinedSize.x, combinedSize.y, new Color?(Colors.healthBarBbg), null, null, null);
		Draw.Rect(barPos.x, barPos.y, hullPlusBg.x, hullPlusBg.y, new Color?(Colors.healthBarBbg), null, null, null);
		for (int t = 0; t < this.hullMax; t++)
		{
			Color healthBbgColor = Colors.healthBarHealth;
			if (t >= this.hull)
			{
				healthBbgColor = healthBbgColor.fadeAlpha(0.25);
			}
			// Positive ghostHull tints recently lost chunks just above current hull. Negative
			// ghostHull tints recently healed chunks just below it.
			if (this.ghostHull > 0 && t >= this.hull && t < this.hull + this.ghostHull)
			{
				healthBbgColor = Colors.healthBarGhost;
			}
			if (this.ghostHull < 0 && t < this.hull && t >= this.hull + this.ghostHull)
			{
				healthBbgColor = Colors.healthBarHeal;
			}
			// A right margin is drawn only between filled chunks, so the last filled chunk has no
			// trailing gap.
			DrawChunk(t, hullHeight, healthBbgColor, t < this.hull - 1);
		}
		for (int t2 = 0; t2 < maxShield; t2++)
		{
			Color shieldBbgColor = Colors.healthBarShield;
			if (t2 >= shield)
			{
				shieldBbgColor = shieldBbgColor.fadeAlpha(0.25);
			}
			if (t2 >= shield && t2 < shield + this.ghostShield)
			{
				shieldBbgColor = Colors.healthBarGhost;
			}
			DrawChunk(this.hullMax + t2, shardHeight, shieldBbgColor, t2 < maxShield - 1 && t2 < shield - 1);
		}
		for (int t3 = 0; t3 < tempShield + this.ghostTempShield; t3++)
		{
			Color tempShieldBbgColor = Colors.healthBarTempShield;
			if (t3 >= tempShield)
			{
				tempShieldBbgColor = tempShieldBbgColor.fadeAlpha(0.25);
			}
			if (t3 >= tempShield && t3 < tempShield + this.ghostTempShield)
			{
				tempShieldBbgColor = Colors.healthBarGhost;
			}
			DrawChunk(this.hullMax + maxShield + t3, shardHeight, tempShieldBbgColor, t3 < tempShield - 1 && t3 < tempShield - 1);
		}
		g.Pop();
		// Gives chunk x as 1 + t × (chunkWidth + margin) from the bar's left. Example: chunkWidth
		// 3 and t = 2 gives barPos.x + 9.
		void DrawChunk(int t, int height, Color color, bool rightMargin)
		{
			double chunkX = barPos.x + 1.0 + (double)t * ((double)chunkWidth + (double)chunkMargin);
			double chunkY = barPos.y + 1.0;
			Draw.Rect(chunkX, chunkY, (double)chunkWidth, (double)height, new Color?(color), null, null, null);
			if (rightMargin)
			{
				Draw.Rect(chunkX + (double)chunkWidth, chunkY, (double)chunkMargin, (double)height, new Color?(color.fadeAlpha(0.5)), null, null, null);
			}
		}
	}

	public void RenderPartUI(G g, Combat combat, Part part, int localX, string keyPrefix, bool isPreview)
	{
		Intent intent = part.intent;
		PDamMod damageModifier = part.GetDamageModifier();
		Vec pos = new Vec((double)(localX * 16), 0.0);
		// Preview parts are 25 px tall and combat parts 34 px. The player's box is moved up so it
		// extends above the ship line.
		int partHeight = isPreview ? 25 : 34;
		if (this.isPlayerShip)
		{
			pos.y -= (double)(partHeight - 6);
		}
		Rect rectBoundsTotal = new Rect(pos.x - 1.0, pos.y, 17.0, (double)partHeight);
		Rect rectBoundsEditorFocusable = rectBoundsTotal;
		// The editor-focusable rect drops 8 px at the end away from the ship's row: the bottom for
		// the player, the top for the enemy.
		rectBoundsEditorFocusable.h -= 8.0;
		if (!this.isPlayerShip)
		{
			rectBoundsEditorFocusable.y += 8.0;
		}
		Box box = g.Push(new UIKey?(new UIKey(UK.part, localX, keyPrefix)), new Rect?(rectBoundsTotal), new Rect?(rectBoundsEditorFocusable), false, false, false, ReticleMode.Quad, null, null, null, null, 0, null, null, null, null, false);
		Vec regionPos = box.rect.xy;
		if (box.IsHover())
		{
			Vec rightOfBox = regionPos + new Vec(16.0, 0.0);
			g.tooltips.AddGlossary(rightOfBox, DB.Join("part.", EnumExtensions.Key(part.type)));
			if (combat != null)
			{
				List<Tooltip> tooltips = (intent != null) ? intent.GetTooltips(g.state, combat, this) : null;
				if (tooltips != null)
				{
					g.tooltips.Add(rightOfBox, tooltips);
				}
			}
			if (part.invincible)
			{
				g.tooltips.Add(rightOfBox, new TTGlossary("parttrait.invincible", Array.Empty<object>()));
			}
			else
			{
				if (damageModifier == PDamMod.armor)
				{
					g.tooltips.Add(rightOfBox, new TTGlossary("parttrait.armor", Array.Empty<object>()));
				}
				if (damageModifier == PDamMod.weak)
				{
					g.tooltips.Add(rightOfBox, new TTGlossary("parttrait.weak", Array.Empty<object>()));
				}
				if (damageModifier == PDamMod.brittle && !part.brittleIsHidden)
				{
					g.tooltips.Add(rightOfBox, new TTGlossary("parttrait.brittle", Array.Empty<object>()));
				}
			}
			if (part.stunnable)
			{
				g.tooltips.Add(rightOfBox, new TTGlossary("parttrait.stunnable", Array.Empty<object>()));
			}
		}
		g.tutorial.AttachToPart(g, this, part, box);
		Spr? intentSpr = null;
		IntentAttack intentAttack = intent as IntentAttack;
		if (intentAttack != null)
		{
			// Multi-hit attacks shift the number 5 px left to make room for the "xN" text.
			int intentHitXOffset = (intentAttack.multiHit <= 1) ? 0 : (-5);
			int cachedDam = Card.GetActualDamage(g.state, intentAttack.damage, true, null);
			// Two-digit damage is shifted 3 px further left. Each number is drawn twice, 1 px
			// apart, to thicken it.
			if (cachedDam <= 9)
			{
				BigNumbers.Render(cachedDam, regionPos.x + (double)intentHitXOffset + 5.0 + 1.0, regionPos.y + 35.0, Colors.redd);
				BigNumbers.Render(cachedDam, regionPos.x + (double)intentHitXOffset + 5.0, regionPos.y + 35.0, Colors.redd);
			}
			else
			{
				BigNumbers.Render(cachedDam, regionPos.x + (double)intentHitXOffset + 2.0 + 1.0, regionPos.y + 35.0, Colors.redd);
				BigNumbers.Render(cachedDam, regionPos.x + (double)intentHitXOffset + 2.0, regionPos.y + 35.0, Colors.redd);
			}
			if (intentAttack.multiHit > 1)
			{
				Draw.Text("x" + intentAttack.multiHit, regionPos.x + (double)intentHitXOffset + 12.0, regionPos.y + 38.0, null, new Color?(Colors.white), null, null, null, null, false, null, new Color?(Colors.black.fadeAlpha(0.5)), null, null, null, true, 0.0, 1.0);
			}
			if (intentAttack.status != null)
			{
				intentSpr = new Spr?(Spr.hints_hint_status);
			}
			if (intentAttack.cardOnHit != null)
			{
				// Checked after status, so an attack with both a status and a card shows the card
				// hint.
				intentSpr = new Spr?(Spr.hints_hint_card);
			}
		}
		else
		{
			IntentStatus intentStatus = intent as IntentStatus;
			if (intentStatus != null)
			{
				if (intentStatus.status == Status.shield)
				{
					intentSpr = new Spr?(Spr.hints_hint_shield);
				}
				else if (intentStatus.status == Status.tempShield)
				{
					intentSpr = new Spr?(Spr.hints_hint_tempshield);
				}
				else if (intentStatus.status == Status.droneShift && intentStatus.targetSelf)
				{
					intentSpr = new Spr?(Spr.hints_hint_evade_shift_drone);
				}
				else if (intentStatus.targetSelf)
				{
					intentSpr = new Spr?(Spr.hints_hint_evade);
				}
				else
				{
					intentSpr = new Spr?(Spr.hints_hint_hazard);
				}
			}
			else if (intent is IntentGiveCard)
			{
				intentSpr = new Spr?(Spr.hints_hint_card_global);
			}
			else if (intent is IntentEscape)
			{
				intentSpr = new Spr?(Spr.hints_hint_escape);
			}
			else if (intent is IntentMissile)
			{
				intentSpr = new Spr?(Spr.hints_hint_missile);
			}
			else if (intent is IntentSpawn)
			{
				intentSpr = new Spr?(Spr.hints_hint_missile);
			}
			else if (intent is IntentAncientShiftSize)
			{
				intentSpr = new Spr?(Spr.hints_hint_mystery);
			}
		}
		Vec hintMisc = regionPos + new Vec(-1.0, (double)(this.isPlayerShip ? (partHeight - 16) : 8));
		// The hint bounces between 0 and 1 px.
		double hintBounceOffset = Math.Round(0.5 + 0.5 * Math.Sin(g.state.time * 8.0));
		if (intentSpr != null)
		{
			Draw.Sprite(intentSpr, hintMisc.x + 1.0, hintMisc.y + hintBounceOffset, false, false, 0.0, null, null, null, null, null, null, null, null);
		}
		Color colGlow = new Color(1.0, 1.0, 1.0, 0.8 + Math.Sin(g.state.time * 4.0) * 0.3);
		// Invincible replaces the damage-modifier icon. A hidden brittle part shows no icon.
		if (part.invincible)
		{
			Draw.Sprite(new Spr?(Spr.icons_invincible_part), hintMisc.x + 1.0, hintMisc.y, false, false, 0.0, null, null, null, null, new Color?(colGlow), null, null, null);
		}
		else
		{
			switch (damageModifier)
			{
			case PDamMod.armor:
				Draw.Sprite(new Spr?(Spr.icons_armor_part), hintMisc.x + 1.0, hintMisc.y, false, false, 0.0, null, null, null, null, new Color?(colGlow), null, null, null);
				break;
			case PDamMod.weak:
				Draw.Sprite(new Spr?(Spr.icons_weak), hintMisc.x, hintMisc.y, false, false, 0.0, null, null, null, null, new Color?(colGlow), null, null, null);
				break;
			case PDamMod.brittle:
				if (!part.brittleIsHidden)
				{
					Draw.Sprite(new Spr?(Spr.icons_brittle), hintMisc.x + 1.0, hintMisc.y, false, false, 0.0, null, null, null, null, new Color?(colGlow), null, null, null);
				}
				break;
			}
		}
		if (part.stunnable)
		{
			Draw.Sprite(new Spr?(Spr.icons_stunnable), hintMisc.x + 9.0, hintMisc.y, false, false, 0.0, null, null, null, null, new Color?(colGlow), null, null, null);
		}
		g.Pop();
	}

	/// <summary>
	/// Drill animation frames are loaded once for all ships, in order, for DrawTopLayer to cycle
	/// through.
	/// </summary>
	private static List<Spr> drillSprites = DB.GetSpriteListOrdered("parts_cannon_drill_");

	public enum MiscEffects
	{
		Overheat
	}

	/// <summary>
	/// Layout computed by GetStatusSize for one status box: whether it shows a number or bars, how
	/// many bar ticks, and the total width in pixels.
	/// </summary>
	private struct StatusPlan
	{
		public int boxWidth;

		public bool asText;

		public bool asBars;

		public int barMax;

		public string txt;

		public int barTickWidth;

		public StatusDef statusDef;
	}
}
