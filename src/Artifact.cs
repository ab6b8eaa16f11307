/*
 * Base class for artifacts, with virtual hooks whose base versions do nothing or return a neutral
 * value: 0 for modifiers, null for nullable overrides, false for the reward lock, and the passed
 * thing for ReplaceSpawnedThing. A subclass overrides only the hooks it needs. Its identity comes
 * from the runtime class name through Key, which indexes the sprite table, the metadata table and
 * the localisation keys. Pulse, Update and Render share glowTimer to flash the icon, and Render
 * also eases a pending animation position toward the icon's slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Artifact
{
    /// <summary>
    /// Seconds of highlight left. Pulse sets it to GLOW_DURATION, Update counts it down to 0, and
    /// Render reads it as a fraction of GLOW_DURATION.
    /// </summary>
    public double glowTimer;

    public const double GLOW_DURATION = 0.5;

    /// <summary>
    /// Drawn position while the icon slides toward its slot; null means it is drawn at the slot
    /// itself.
    /// </summary>
    public Vec? animation;

    /// <summary>
    /// Where Render last drew the icon, including any slide offset, stored before rounding.
    /// </summary>
    public Vec lastScreenPos;

    /// <summary>
    /// Holds Name's generated text after the first call, so the conversion runs once per instance.
    /// </summary>
    private string? _autoNameCache;

    public void Pulse()
    {
        this.glowTimer = Artifact.GLOW_DURATION;
    }

    public void Update(G g)
    {
        // Clamped at 0 so Render's glowTimer > 0 test switches off. At dt 0.016 a fresh 0.5
        // reaches 0 in about 32 frames.
        this.glowTimer = Math.Max(0.0, this.glowTimer - g.dt);
    }

    public string Key()
    {
        // For ArmoredBay this returns "ArmoredBay". Renaming a subclass changes its sprite,
        // metadata and localisation lookups.
        return (GetType().Name);
    }

    public virtual Spr GetSprite()
    {
        return DB.artifactSprites[this.Key()];
    }

    public virtual string Name()
    {
        if (this._autoNameCache == null)
        {
            // Built from Mutil.CamelToSpaces of Key, upper-cased. Subclasses that override Name
            // never fill this cache.
            this._autoNameCache = Mutil.CamelToSpaces(this.Key()).ToUpper();
        }
        return this._autoNameCache;
    }

    public virtual string Description()
    {
        return "Artifact description";
    }

    public virtual int? GetDisplayNumber(State s)
    {
        return null;
    }

    public virtual List<Tooltip>? GetExtraTooltips()
    {
        return null;
    }

    public virtual void OnCombatStart(State state, Combat combat)
    {
    }

    public virtual void OnTurnStart(State state, Combat combat)
    {
    }

    public virtual void OnTurnEnd(State state, Combat combat)
    {
    }

    public virtual void OnCombatEnd(State state)
    {
    }

    public virtual void OnDrawCard(State state, Combat combat, int count)
    {
    }

    public virtual void OnPlayerAttack(State state, Combat combat)
    {
    }

    public virtual void OnPlayerSpawnSomething(State state, Combat combat)
    {
    }

    public virtual void OnEnemyGetHit(State state, Combat combat)
    {
    }

    public virtual void OnEnemyDodgePlayerAttack(State state, Combat combat)
    {
    }

    public virtual void OnEnemyDodgePlayerAttackByOneTile(State state, Combat combat)
    {
    }

    public virtual void OnPlayerDestroyDrone(State state, Combat combat)
    {
    }

    public virtual void OnAsteroidIsDestroyed(State state, Combat combat, bool wasPlayer, int worldX)
    {
    }

    /// <summary>
    /// Null means the artifact takes no side; only true or false express an override.
    /// </summary>
    public virtual bool? OnPlayerAttackMakeItPierce(State state, Combat combat)
    {
        return null;
    }

    public virtual bool? OnDroneAttackEnemyMakeItPierce(State state, Combat combat)
    {
        return null;
    }

    public virtual bool? OverrideRandomMoveLeft(State state)
    {
        return null;
    }

    public virtual void OnEnemyAttack(State state, Combat combat)
    {
    }

    public virtual void OnPlayerTakeNormalDamage(State state, Combat combat)
    {
    }

    public virtual void OnPlayerLoseHull(State state, Combat combat, int amount)
    {
    }

    public virtual void OnPlayerDodgeHit(State state, Combat combat)
    {
    }

    /// <summary>
    /// Returning 0 makes an artifact that does not override this add no missile damage.
    /// </summary>
    public virtual int ModifyBaseMissileDamage(State state, Combat combat, bool targetPlayer)
    {
        return 0;
    }

    public virtual int ModifySpaceMineDamage(State state, Combat combat, bool targetPlayer)
    {
        return 0;
    }

    public virtual bool? ModifyDroneInvincibility(State state, Combat combat, StuffBase thing)
    {
        return null;
    }

    public virtual int ModifyBaseJupiterDroneDamage(State state, Combat combat, StuffBase jupDrone)
    {
        return 0;
    }

    public virtual void AfterPlayerStatusAction(State state, Combat combat, Status status, AStatusMode mode, int statusAmount)
    {
    }

    public virtual void AfterPlayerOverheat(State state, Combat combat)
    {
    }

    public virtual void OnPlayerPlayCard(int energyCost, Deck deck, Card card, State state, Combat combat, int handPosition, int handCount)
    {
    }

    public virtual void OnQueueEmptyDuringPlayerTurn(State state, Combat combat)
    {
    }

    /// <summary>
    /// Base returns 0. DizzyBoost and PressureFuse override it to return 1 when their conditions
    /// hold.
    /// </summary>
    public virtual int ModifyBaseDamage(int baseDamage, Card? card, State state, Combat? combat, bool fromPlayer)
    {
        return 0;
    }

    public virtual int ModifyStatusAmount(int baseAmount, Card card, State state, Combat combat)
    {
        return 0;
    }

    public virtual bool? ModifyAttacksToStun(State state, Combat combat)
    {
        return null;
    }

    public virtual int ModifyHealAmount(int baseAmount, State state)
    {
        return 0;
    }

    public virtual int ModifyAutopilotAmount()
    {
        return 0;
    }

    public virtual void OnPlayerRecieveCardMidCombat(State state, Combat combat, Card card)
    {
    }

    public virtual void OnPlayerDeckShuffle(State state, Combat combat)
    {
    }

    public virtual void OnReceiveArtifact(State state)
    {
    }

    public virtual void OnRemoveArtifact(State state)
    {
    }

    public virtual int ModifyCardRewardCount(State state, bool inCombat)
    {
        return 0;
    }

    public virtual bool StopPlayerFromSkippingCardRewards()
    {
        return false;
    }

    /// <summary>
    /// Returns the spawned object unchanged; an override can hand back a different StuffBase
    /// instead.
    /// </summary>
    public virtual StuffBase ReplaceSpawnedThing(State state, Combat? combat, StuffBase thing, bool spawnedByPlayer)
    {
        return thing;
    }

    public UIKey UIKey()
    {
        return new UIKey(UK.artifact, 0, this.Key());
    }

    public string GetDescKey()
    {
        return DB.Join("artifact.desc.", this.Key());
    }

    public ArtifactMeta GetMeta()
    {
        return DB.artifactMetas[this.Key()];
    }

    public string GetLocName()
    {
        // The localisation key embeds Key, e.g. artifact.EnergyPrep.name.
        return Loc.GetLocString(CachedStringExtensions.FF("artifact.{0}.name", this.Key()));
    }

    public string GetLocDesc()
    {
        return Loc.GetLocString(CachedStringExtensions.FF("artifact.{0}.desc", this.Key()));
    }

    public List<Tooltip> GetTooltips()
    {
        List<Tooltip> list = new List<Tooltip>
        {
            new TTText(DB.Join(CachedStringExtensions.FF("<c=artifact>{0}</c>\n", GetLocName()), GetLocDesc()))
        };
        // A divider is added only when glossary entries or extra tooltips follow the header.
        // GetExtraTooltips is called again below, so an override should give the same answer each
        // time.
        if (this.GetMeta().extraGlossary.Length != 0 || this.GetExtraTooltips() != null)
        {
            list.Add(new TTDivider());
        }
        // Each metadata glossary key, such as parttrait.armor for ArmoredBay, becomes one
        // TTGlossary entry.
        list.AddRange(from k in GetMeta().extraGlossary
                      select new TTGlossary(k));
        List<Tooltip>? extraTooltips = this.GetExtraTooltips();
        if (extraTooltips != null)
        {
            list.AddRange(extraTooltips);
        }
        return list;
    }

    public void Render(G g, Vec restingPosition, bool showAsUnknown = false, bool autoFocus = false, bool showCount = true)
    {
        // Opens an 11 by 11 UI box at restingPosition, keyed by UIKey so hover belongs to this
        // artifact. The g.Pop at the end must stay paired with this Push.
        Box box = g.Push(this.UIKey(), new Rect(0.0, 0.0, 11.0, 11.0) + restingPosition, null, autoFocus);
        Vec xy = box.rect.xy;
        if (this.animation.HasValue)
        {
            // Moves the animated position toward the slot at rate 10 scaled by g.dt.
            this.animation = new Vec?(Mutil.LerpDelta(this.animation.Value, xy, 10.0, g.dt));
            Vec xy2 = xy - this.animation.Value;
            // Within 0.5 of the slot the slide ends and the icon snaps to its slot.
            if (xy2.len() < 0.5)
            {
                this.animation = null;
            }
            else
            {
                xy = this.animation.Value;
            }
        }
        Spr spr = this.GetSprite();
        if (showAsUnknown)
        {
            spr = Spr.artifacts_Unknown;
        }
        this.lastScreenPos = xy;
        // Rounded so sprites land on whole pixels.
        Vec vec = xy.round();
        if (this.glowTimer > 0.0)
        {
            // Alpha is glowTimer / GLOW_DURATION: a fresh Pulse draws fully opaque, and 0.25
            // seconds later it draws at 0.5.
            Draw.Sprite(SpriteLoader.GetOutlined(spr), vec.x - 2.0, vec.y - 2.0, color: new Color(1.0, 1.0, 1.0, 1.0).fadeAlpha(this.glowTimer / Artifact.GLOW_DURATION));
            Glow.Draw(vec + new Vec(4.0, 4.0), 40.0, Colors.textMain.gain(this.glowTimer / Artifact.GLOW_DURATION));
        }
        Draw.Sprite(spr, vec.x - 1.0, vec.y - 1.0);
        if (showCount)
        {
            // Subclasses that return null from GetDisplayNumber draw no number.
            int? num = this.GetDisplayNumber(g.state);
            if (num.HasValue)
            {
                Draw.Text(DB.IntStringCache(num.Value), vec.x + 7.0, vec.y + 6.0, color: Colors.white, outline: Colors.black);
            }
        }
        if (box.IsHover())
        {
            Vec v = vec + new Vec(20.0, 0.0);
            if (showAsUnknown)
            {
                // A hidden artifact shows a fixed unknown tooltip instead of revealing its own
                // text.
                g.tooltips.Add(v, Loc.T("codex.unknownArtifact", "UNKNOWN ARTIFACT...?"));
            }
            else
            {
                g.tooltips.Add(v, this.GetTooltips());
            }
        }
        g.Pop();
    }

    public static void RenderArtifactList(G g, List<Artifact> artifacts, Vec offset, int perColumn = 1)
    {
        g.Push(null, new Rect() + offset);
        for (int i = 0; i < artifacts.Count; i++)
        {
            // Lays icons out column by column. With perColumn 3, index 4 goes to column 4/3 = 1 (x
            // 14) and row 4%3 = 1 (y 13).
            artifacts[i].Render(g, new Vec(i / perColumn * 14, i % perColumn * 13), showCount: true);
        }
        g.Pop();
    }
}
