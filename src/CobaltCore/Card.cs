/*
 * Defines the base type for every playable card: its per-copy state, the rules that derive its
 * effective traits and cost, its per-frame animation, and how it is drawn. Subclasses supply base
 * traits through GetData and effects through GetActions. GetDataWithOverrides and
 * GetActionsOverridden layer per-instance overrides, discount, flipping and combat conditions on
 * top of those. Each frame UpdateAnimation eases the animation fields and Render reads them to
 * draw the card. Render opens one g.Push box and closes it with g.Pop, and inside it
 * MakeAllActionIcons measures and then draws each action row through RenderAction. OnAfterUI sets
 * isForeground from hover after the UI pass, and the next frame's animation and rendering read it.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using torberel.text;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace CobaltCore;

/// <summary>
/// Subclasses override GetData, GetActions and the empty virtual hooks. The public fields are
/// per-copy state: two instances of the same subclass share the looked-up CardMeta but each has its
/// own overrides, discount and animation values.
/// </summary>
public class Card : OnAfterUI
{
    /// <summary>
    /// Drawn at construction and used as the UI key in UIKey and as the membership test in
    /// combat.hilightedCards. CopyWithNewId draws a fresh one so a copy gets its own key.
    /// </summary>
    public int uuid = Mutil.NextRandInt();

    /// <summary>
    /// With Newtonsoft's Populate handling, a property missing from the JSON is filled with its
    /// default (0, false or null) when deserialized. That is why every animation and override field
    /// below carries the attribute.
    /// </summary>
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public double drawAnim;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public double shakeNoAnim = 0;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public double hoverAnim = 0;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public double flipAnim = 0;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public double flopAnim = 0;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public double waitBeforeMoving;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool flipped;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool isForeground;

    /// <summary>
    /// Each nullable override is applied in GetDataWithOverrides: null keeps the subclass's GetData
    /// value, and any set value replaces it, true or false.
    /// </summary>
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool? temporaryOverride;
    
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool? singleUseOverride;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool? exhaustOverride;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool? retainOverride;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool? buoyantOverride;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool? recycleOverride;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool? unplayableOverride;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool exhaustOverrideIsPermanent;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool retainOverrideIsPermanent;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool buoyantOverrideIsPermanent;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool recycleOverrideIsPermanent;

    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public bool unplayableOverrideIsPermanent;

    /// <summary>
    /// Added straight to cost in GetDataWithOverrides. Negative values make the card cheaper and
    /// show the discount icon and tooltip; positive values make it dearer and show the expensive
    /// ones.
    /// </summary>
    [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
    public int discount;

    /// <summary>
    /// UpdateAnimation eases pos toward targetPos. Render draws at pos unless a posOverride is
    /// passed.
    /// </summary>
    public Vec pos;
    public Vec targetPos;
    /// <summary>
    /// Per-card offset mixed into the time sample in GetShakeOffset, so corrupted cards do not
    /// jitter in step with each other.
    /// </summary>
    public double seed = Mutil.NextRand();

    /// <summary>
    /// IsUpgradable requires Upgrade.None, and GetFullDisplayName appends a suffix for any other
    /// value.
    /// </summary>
    public Upgrade upgrade;

    public const double CARD_HOVER_DIST = -2;

    /// <summary>
    /// Accumulates fractional particle counts for rare cards. Render adds g.dt*200 per frame and
    /// emits one particle per whole unit. For example, dt 0.016 adds 3.2, the loop emits 4 and
    /// leaves -0.8, and the next frame starts at 2.4, averaging about 200 particles a second.
    /// </summary>
    private double pendingRarityParticles;

    /// <summary>
    /// Each card has its own particle system with screen blending. It is fed and rendered only when
    /// Render is called with showRarity.
    /// </summary>
    private ParticleSystem particles =
        new()
        {
            blend = BlendMode.Screen,
            gradient = new()
            {
                Colors.white,
                Colors.black
            }
        };

    /// <summary>
    /// Only the runtime type's short name is used, without its namespace. It is the lookup key for
    /// DB.cardMetas, DB.cardArt and storyVars.cardsOwned, and it builds the localization key.
    /// </summary>
    public string Key()
    {
        return this.GetType().Name;
    }

    public virtual string Name() => "Name";

    /// <summary>
    /// Only the key string is cached, built on the first call. Loc.T is still called every time
    /// GetLocName runs.
    /// </summary>
    private string? _locNameKey;
    public string GetLocName()
    {
        if (_locNameKey == null)
        {
            _locNameKey = $"card.{this.Key()}.name";
        }
        
        return Loc.T(_locNameKey);
    }

    /// <summary>
    /// Base traits and cost before any per-instance or combat adjustment. Callers that need
    /// effective values use GetDataWithOverrides.
    /// </summary>
    public virtual CardData GetData(State state)
    {
        return new CardData();
    }

    /// <summary>
    /// Takes a fresh list from GetActions and edits those actions in place. It depends on
    /// GetActions building new action objects each call; shared instances would be negated again on
    /// every call. When flipped, an AMove with dir 2 becomes -2 and its zero-distance tie-break
    /// side is swapped, unless ignoreFlipped is set.
    /// </summary>
    public virtual List<CardAction> GetActionsOverridden(State s, Combat c)
    {
        var retVal = GetActions(s, c);
        if (flipped)
        {
            foreach (var action in retVal)
            {
                if (action is AMove move && !move.ignoreFlipped)
                {
                    move.dir *= -1;
                    move.preferRightWhenZero = !move.preferRightWhenZero;
                }
                if (action is ADroneMove drone)
                    drone.dir *= -1;
                if (action is AAttack atk)
                    atk.moveEnemy *= -1;
                if (action is ASpawn spawn)
                    spawn.offset *= -1;
            }
        }

        // Applies after flipping and to every ASpawn in the list, whether or not it was flipped.
        if (GetMeta().deck == Deck.goat)
        {
            foreach (CardAction a in retVal)
            {
                ASpawn? spawn = a as ASpawn;
                if (spawn != null)
                {
                    spawn.isaacNamesIt = true;
                }
            }
        }

        return retVal;
    }

    public virtual void OnFlip(G g)
    {
        
    }

    /// <summary>
    /// The raw, unflipped actions. GetDataWithOverrides also calls this directly for its tableFlip
    /// check, so that check sees directions before any flip.
    /// </summary>
    public virtual List<CardAction> GetActions(State s, Combat c)
    {
        return new List<CardAction>();
    }

    public virtual void OnDraw(State s, Combat c)
    {
        
    }
    
    public virtual void OnDiscard(State s, Combat c)
    {
        
    }

    public virtual void OnExitCombat(State s, Combat c)
    {

    }

    /// <summary>
    /// Called with the position this card held in hand while another card was played. The base
    /// version does nothing.
    /// </summary>
    public virtual void OnOtherCardPlayedWhileThisWasInHand(State s, Combat c, int handPosition)
    {
        
    }

    /// <summary>
    /// Render calls this while the card is interactive and hovered during combat, so a subclass can
    /// mark related cards, for example through combat.hilightedCards, which Render reads.
    /// </summary>
    public virtual void HilightOtherCards(State s, Combat c)
    {
        
    }

    /// <summary>
    /// Step order matters. Base data comes first, then the nullable overrides, then the
    /// missing-character rule, temporaryCheap, discount, the hand effects, tableFlip, and last the
    /// clamp at 0. For example, a temporary card with cost 1, temporaryCheap 2 and discount 0
    /// reaches -1. A TrashZeroSmasher in hand then makes it unplayable, and the clamp leaves cost
    /// 0.
    /// </summary>
    public CardData GetDataWithOverrides(State state)
    {
        var retVal = GetData(state);
        if (temporaryOverride.HasValue)
        {
            retVal.temporary = temporaryOverride.Value;
        }
        
        if (exhaustOverride.HasValue)
        {
            retVal.exhaust = exhaustOverride.Value;
        }
        
        if (singleUseOverride.HasValue)
        {
            retVal.singleUse = singleUseOverride.Value;
        }

        if (retainOverride.HasValue)
        {
            retVal.retain = retainOverride.Value;
        }

        if (buoyantOverride.HasValue)
        {
            retVal.buoyant = buoyantOverride.Value;
        }

        if (recycleOverride.HasValue)
        {
            retVal.recycle = recycleOverride.Value;
        }

        if (unplayableOverride.HasValue)
        {
            retVal.unplayable = unplayableOverride.Value;
        }

        // Runs after unplayableOverride, so a card whose deck character is missing is always
        // playable here, even when the override says otherwise.
        if (state.CharacterIsMissing(GetMeta().deck))
        {
            retVal.unplayable = false;
        }

        // The whole status amount is subtracted, and only from cards that are temporary after the
        // overrides above.
        if (state.ship.Get(Status.temporaryCheap) > 0 && retVal.temporary)
        {
            retVal.cost -= state.ship.Get(Status.temporaryCheap);
        }

		// Added before the clamp, so a cost can go negative in between and still count for the
		// zero-cost check below.
		retVal.cost += discount;
        // Hand effects apply only while the route is a Combat. Outside combat the card keeps its
        // own exhaust and unplayable values.
        if (state.route is Combat combat)
        {
            foreach (var card in combat.hand)
            {
                if (card is TrashExhaustOthers)
                {
                    retVal.exhaust = true;
                }
            }
            // The check uses the unclamped cost, so discounted negative costs also count as zero
            // or less.
            if (retVal.cost <= 0)
            {
                foreach (var card in combat.hand)
                {
                    if (card is TrashZeroSmasher)
                    {
                        retVal.unplayable = true;
                    }
                }
            }

            // Only cards not already flippable are checked. Any AMove without ignoreFlipped, any
            // ADroneMove, an AAttack with nonzero moveEnemy, or an ASpawn with nonzero offset is
            // enough to mark the card flippable.
            if (!retVal.flippable && state.ship.Get(Status.tableFlip) > 0)
            {
                bool flip = false;
                foreach (var action in GetActions(state, combat))
                {
                    if (action is AMove move && !move.ignoreFlipped)
                        flip = true;
                    if (action is ADroneMove)
                        flip = true;
                    if (action is AAttack atk && atk.moveEnemy != 0)
                        flip = true;
                    if (action is ASpawn spawn && spawn.offset != 0)
                        flip = true;
                }

                if (flip)
                {
                    retVal.flippable = true;
                }
            }
        }

        // Final clamp, so callers such as GetCurrentCost never see a negative cost.
        if (retVal.cost < 0)
        {
            retVal.cost = 0;
        }

        return retVal;
    }

    /// <summary>
    /// The copy keeps every field but uuid, so it gets its own UIKey and is not matched by
    /// hilightedCards entries for the original.
    /// </summary>
    public Card CopyWithNewId()
    {
        Card c = Mutil.DeepCopy(this);
        c.uuid = Mutil.NextRandInt();
        return c;
    }

    /// <summary>
    /// True only for an unupgraded card whose meta lists at least one upgrade target.
    /// </summary>
    public bool IsUpgradable()
    {
        return this.upgrade == Upgrade.None && this.GetMeta().upgradesTo.Length != 0;
    }

    public virtual void AfterWasPlayed(State state, Combat c)
    {
    }

    /// <summary>
    /// Local rectangle starting at (-1,-1) that callers shift by pos. It is 60 wide without a
    /// gamepad and 59 with one, and 80 tall, or 82 while the card is foreground.
    /// </summary>
    public Rect GetScreenRect()
    {
        return new Rect(-1, -1, 59 + (!Input.gamepadIsActiveInput ? 1 : 0), 80.0 + (this.isForeground ? 2.0 : 0.0));
    }

    /// <summary>
    /// Called once per frame. hoverAnim always eases toward 1 when foreground and 0 otherwise.
    /// While waitBeforeMoving is positive it only counts down, and position, draw-in and flip
    /// easing resume on the frame after it reaches 0.
    /// </summary>
    public void UpdateAnimation(G g, bool isInHand = true, bool instant = false)
    {
        this.hoverAnim = Mutil.LerpDeltaSnap(this.hoverAnim, this.isForeground ? 1.0 : 0.0, 12.0, g.dt);
        if (this.waitBeforeMoving > 0.0)
        {
            this.waitBeforeMoving -= g.dt;
            if (this.waitBeforeMoving < 0.0)
            {
                this.waitBeforeMoving = 0.0;
            }
        }
        else
        {
            this.pos = Mutil.LerpDeltaSnap(this.pos, this.targetPos, 12.0, g.dt);

            // At a rate of 10 per second a card takes 0.1 s to fully draw in. Flip and flop decay
            // at 4 per second, so a value of 1 settles in 0.25 s.
            this.drawAnim = Mutil.MoveTowards(this.drawAnim, isInHand ? 1.0 : 0.0, g.dt * 10.0);
			this.flipAnim = Mutil.MoveTowards(this.flipAnim, 0.0, g.dt * 4.0);
			this.flopAnim = Mutil.MoveTowards(this.flopAnim, 0.0, g.dt * 4.0);
        }
        // Decays even while the card is waiting, so a shake of 1 fades out in about a third of a
        // second.
        this.shakeNoAnim = Math.Max(0.0, this.shakeNoAnim - g.dt * 3.0);

        // Runs after the normal step, so it overrides everything above and snaps all animations to
        // their resting values.
        if (instant)
        {
            this.waitBeforeMoving = 0.0;
            this.pos = this.targetPos;
            this.drawAnim = isInHand ? 1.0 : 0.0;
            this.flipAnim = 0.0;
            this.flopAnim = 0.0;
            this.shakeNoAnim = 0.0;
        }
    }

    public CardMeta GetMeta()
    {
        return DB.cardMetas[this.Key()];
    }

    /// <summary>
    /// Passes this card so artifacts can tailor their modifier to it.
    /// </summary>
    public int GetDmg(State s, int baseDamage, bool targetPlayer = false)
    {
        return GetActualDamage(s, baseDamage, targetPlayer, this);
    }

    /// <summary>
    /// The attacking ship supplies the statuses: the enemy when targetPlayer is true, the player
    /// otherwise. With no combat and targetPlayer true there is no ship and the result is 0. Each
    /// artifact's modifier is computed from the original baseDamage, not the running total. For
    /// example, base 1, artifacts summing to -2 and overdrive 0 give -1, which is clamped to 0.
    /// </summary>
    public static int GetActualDamage(State s, int baseDamage, bool targetPlayer = false, Card? card = null)
    {
        var otherShip = (s.route as Combat)?.otherShip;
        Ship? ship = targetPlayer ? otherShip : s.ship;
        if (ship == null)
        {
            return 0;
        }
        int retVal = baseDamage;
        var totalArtifactModifier = 0;
        foreach (var artifact in s.EnumerateAllArtifacts())
        {
            totalArtifactModifier += artifact.ModifyBaseDamage(baseDamage, card, s, s.route as Combat, fromPlayer: !targetPlayer);
        }
        retVal += totalArtifactModifier;

        retVal += ship.Get(Status.overdrive);

		retVal += ship.Get(Status.powerdrive);

        if (retVal < 0)
        {
            retVal = 0;
        }

        return retVal;
    }

    /// <summary>
    /// Starts from the already clamped effective cost. A cleanExhaust status makes any exhaust or
    /// single-use card with a positive cost free.
    /// </summary>
    public int GetCurrentCost(State s)
    {
        CardData cardData = this.GetDataWithOverrides(s);
        CardMeta cardMeta = this.GetMeta();
        int num = cardData.cost;
        if (num > 0 && (cardData.exhaust || cardData.singleUse) && s.ship.Get(Status.cleanExhaust) > 0)
        {
            num = 0;
        }
        return num;
    }

    /// <summary>
    /// Discovery is keyed by type name, so every copy and upgrade of a subclass counts as
    /// discovered together.
    /// </summary>
    public bool IsDiscovered(State state)
    {
        return state.storyVars.cardsOwned.Contains(this.Key());
    }

    /// <summary>
    /// Entry order: unplayable, the action tooltips, meta.extraGlossary, then the trait entries in
    /// a fixed order, then discount or expensive with its magnitude. Outside combat the actions are
    /// built against DB.fakeCombat. With showCardTraits false every trait entry is left out,
    /// including unplayable.
    /// </summary>
    public IEnumerable<Tooltip> GetAllTooltips(G g, State s, bool showCardTraits = true)
    {
        CardData data = GetDataWithOverrides(s);
        CardMeta meta = GetMeta();
        List<CardAction> list = GetActionsOverridden(s, s.route as Combat ?? DB.fakeCombat);
        List<Tooltip> list2 = new List<Tooltip>();
        if (showCardTraits && data.unplayable)
        {
            list2.Add(new TTGlossary("cardtrait.unplayable"));
        }

        list2.AddRange(CardAction.GetTooltipsForActions(s, list));
        list2.AddRange(meta.extraGlossary.Select((string key) => new TTGlossary(key)));
        if (showCardTraits)
        {
            if (data.buoyant)
            {
                list2.Add(new TTGlossary("cardtrait.buoyant"));
            }

            if (data.retain)
            {
                list2.Add(new TTGlossary("cardtrait.retain"));
            }

            if (data.recycle)
            {
                list2.Add(new TTGlossary("cardtrait.recycle"));
            }

            if (data.infinite)
            {
                list2.Add(new TTGlossary("cardtrait.infinite"));
            }

            if (data.exhaust)
            {
                list2.Add(new TTGlossary("cardtrait.exhaust"));
            }

            if (data.temporary)
            {
                list2.Add(new TTGlossary("cardtrait.temporary"));
            }

            if (data.singleUse)
            {
                list2.Add(new TTGlossary("cardtrait.singleUse"));
            }

            if (data.flippable)
            {
                list2.Add(new TTGlossary("cardtrait.flippable"));
            }

            if (data.floppable)
            {
                list2.Add(new TTGlossary("cardtrait.floppable"));
            }

            if (discount < 0)
            {
                list2.Add(new TTGlossary("cardtrait.discount", Math.Abs(discount)));
            }

            if (discount > 0)
            {
                list2.Add(new TTGlossary("cardtrait.expensive", discount));
            }
        }

        return list2;
    }

    public UIKey UIKey()
    {
        return new UIKey(UK.card, this.uuid);
    }

    /// <summary>
    /// Draws one card inside a single g.Push/g.Pop box and also handles hover tooltips and hover
    /// side effects. fakeState lets a card be shown against another state, such as a preview. Most
    /// flags only turn drawing steps on or off.
    /// </summary>
    public void Render(G g, Vec? posOverride = null, State? fakeState = null, bool ignoreAnim = false, bool ignoreHover = false, bool hideFace = false, bool hilight = false, bool showRarity = false, bool autoFocus = false, UIKey? keyOverride = null, OnMouseDown? onMouseDown = null, OnMouseDownRight? onMouseDownRight = null, OnInputPhase? onInputPhase = null, double? overrideWidth = null, UIKey? leftHint = null, UIKey? rightHint = null, UIKey? upHint = null, UIKey? downHint = null, int? renderAutopilot = null, bool? forceIsInteractible = null, bool reportTextBoxesForLocTest = false)
    {
        State state = fakeState ?? g.state;
        CardData data = this.GetDataWithOverrides(state);
        CardMeta meta = this.GetMeta();
        // Clearing isForeground here also removes the outline and the foreground height for the
        // rest of this draw.
        if (ignoreHover)
        {
            this.isForeground = false;
        }
        Vec vec = posOverride ?? this.pos;
        // The card is lifted 2 px per unit of hoverAnim. Parabola terms of flipAnim and flopAnim
        // are scaled by 10, with flop's sign choosing whether it bounces up or down. The result is
        // rounded to whole pixels.
        Rect rect = (this.GetScreenRect() + vec + new Vec(0.0, this.hoverAnim * -2.0 + (Mutil.Parabola(this.flipAnim) * -10.0) + (Mutil.Parabola(Math.Abs(this.flopAnim)) * -10.0 * (Math.Sign(this.flopAnim))))).round();
        Rect renderRect = rect;
        Rect rect2 = renderRect;
        // Only the first rectangle passed to Push gets the overridden width. rect2 keeps the
        // natural width.
        if (overrideWidth != null)
        {
            renderRect.w = overrideWidth.Value;
        }
        int cost = GetCurrentCost(state);
        // Outside combat the energy comparison is null, which counts as false, so the cost is
        // drawn as affordable.
        bool flag2 = !((state.route as Combat)?.energy < cost);
        // A card is interactive only once it has fully drawn in, unless forceIsInteractible says
        // otherwise. Non-interactive cards get no key, autofocus or mouse handlers below.
        bool flag = forceIsInteractible ?? this.drawAnim >= 1.0;
        Box box = g.Push((flag ? (keyOverride ?? UIKey()) : null), renderRect, rect2, (autoFocus && flag), false, false, ReticleMode.Quad, (flag ? onMouseDown : null), (flag ? onMouseDownRight : null), (ignoreHover ? null : onInputPhase), this, ((!ignoreHover && isForeground) ? 1 : 0), rightHint, leftHint, upHint, downHint);
        Vec vec2 = box.rect.xy + new Vec(0.0, 1.0);
        g.tutorial.AttachToCard(g, this, box);
        // Hover side effects: HilightOtherCards, recording the hovered deck on the combat, and a
        // tooltip placed 61 px right of the card. Hidden cards and cards whose owner is missing
        // get fixed text instead of trait tooltips.
        if (flag && !ignoreHover && box.IsHover())
        {
            if (g.state.route is Combat combat2)
            {
                HilightOtherCards(g.state, combat2);
            }

            if (state.route is Combat combat)
            {
                combat.hoveringDeck = meta.deck;
            }

            Vec vec3 = vec2 + new Vec(61.0, -1.0);
            if (hideFace)
            {
                g.tooltips.Add(vec3, Loc.T("cardMisc.unknownCard", "UNKNOWN CARD...?"));
            }
            else if (state.CharacterIsMissing(meta.deck))
            {
                g.tooltips.Add(vec3, Loc.T("cardMisc.missingOwner", "<c=downside>This card's owner is missing.</c> Play it to return them!"));
            }
            else
            {
                g.tooltips.Add(vec3, GetAllTooltips(g, state));
            }
        }

        // Cards listed by uuid in the combat's hilightedCards get the outline even when not
        // hovered.
        if (g.state.route is Combat combat3 && combat3.hilightedCards.Contains(this.uuid))
        {
            hilight = true;
        }

        vec2 += GetShakeOffset(g);
        DeckDef deck = DB.decks[meta.deck];
        // Nothing is drawn while the card is still waiting to move and has not started drawing in,
        // unless ignoreAnim is set.
        if (this.drawAnim != 0.0 || !(this.waitBeforeMoving > 0.0) || ignoreAnim)
        {
            // Draw-in frame grows from 23x32 to 57x80 as a black, deck-colour and black stack. For
            // example, drawAnim 0.5 gives a width of 40 and a height of 56.
            if (this.drawAnim < 1.0 && !ignoreAnim)
            {
                double width = Math.Round(Mutil.Lerp(23.0, 57.0, this.drawAnim));
                double height = Math.Round(Mutil.Lerp(32.0, 80.0, this.drawAnim));
                Draw.Rect(vec2.x, vec2.y - 1.0, width + 2.0, height + 2.0, new Color?(Colors.black), null, null, null);
                Draw.Rect(vec2.x + 1.0, vec2.y, width, height, deck.color, null, null, null);
                Draw.Rect(vec2.x + 2.0, vec2.y + 1.0, width - 2.0, height - 2.0, new Color?(Colors.black), null, null, null);
            }
            else if (this.flipAnim > 0.0 && !ignoreAnim)
            {
                double x = Math.Abs(Math.Cos(this.flipAnim * Math.PI * 2.0));
                double num2 = 1.0 - x;
                double flipWidth = Math.Round(57.0 * x);
                int flipHeight = 80;
                Draw.Rect(num2 * 57.0 / 2.0 + vec2.x, vec2.y - 1.0, flipWidth + 2.0, flipHeight + 2, new Color?(Colors.black), null, null, null);
                Draw.Rect(num2 * 57.0 / 2.0 + vec2.x + 1.0, vec2.y, flipWidth, flipHeight, deck.color, null, null, null);
                Draw.Rect(num2 * 57.0 / 2.0 + vec2.x + 2.0, vec2.y + 1.0, flipWidth - 2.0, flipHeight - 2, new Color?(Colors.black), null, null, null);
            }
            else
            {
                // A hidden face draws only the shared back sprite. Rarity, art, text and icons are
                // all skipped.
                if (hideFace)
                {
                    Draw.Sprite(Spr.cardShared_border_missing, vec2.x + 1.0, vec2.y, false, false, 0.0, null, null, null, null, new Color?(Colors.textMain.gain(0.5)), null, null, null);
                }
                else
                {
                    if (showRarity)
                    {
                        if (meta.rarity == Rarity.common)
                        {
                            Draw.Text(Loc.T("cardRarity.common", "Common"), vec2.x + 30.0, vec2.y + 86.0, null, Colors.textMain.fadeAlpha(0.4), null, null, null, new torberel.text.TAlign?(torberel.text.TAlign.Center), false, null, new Color?(Colors.black), null, null, null, false, 0.0, 1.0);
                        }
                        else if (meta.rarity == Rarity.uncommon)
                        {
                            Draw.Sprite(Spr.cardShared_rare_glow, vec2.x - 8.0, vec2.y - 9.0, false, false, 0.0, null, null, null, null, new Color?(deck.color.gain(0.4)), BlendMode.Screen, null, null);
                            Draw.Text(Loc.T("cardRarity.uncommon", "Uncommon"), vec2.x + 30.0, vec2.y + 86.0, null, Colors.textMain.fadeAlpha(0.6), null, null, null, new torberel.text.TAlign?(torberel.text.TAlign.Center), false, null, new Color?(Colors.black), null, null, null, false, 0.0, 1.0);
                        }
                        else if (meta.rarity == Rarity.rare)
                        {
                            Draw.Sprite(Spr.cardShared_rare_glow, vec2.x - 8.0, vec2.y - 9.0, false, false, 0.0, null, null, null, null, new Color?(deck.color.gain(1.0)), BlendMode.Screen, null, null);
                            Draw.Text(Loc.T("cardRarity.rare", "Rare!"), vec2.x + 30.0, vec2.y + 86.0, null, deck.color, null, null, null, new torberel.text.TAlign?(torberel.text.TAlign.Center), false, null, new Color?(Colors.black), null, null, null, false, 0.0, 1.0);
                            // The emission rate is tied to g.dt, so the particle count per second
                            // does not depend on frame rate.
                            this.pendingRarityParticles += g.dt * 200.0;
                            while (this.pendingRarityParticles > 0.0)
                            {
                                ParticleBursts.RarityBorderParticle(this.particles, this.GetScreenRect() + this.pos, deck.color.gain(0.5));
                                this.pendingRarityParticles -= 1.0;
                            }
                        }

                        this.particles.Render(g.dt, null);
                    }
                    Color color = Colors.textMain;
                    if (hilight || this.isForeground)
                    {
                        Draw.Sprite(Spr.cardShared_card_outline, vec2.x - 1.0, vec2.y - 2.0, false, false, 0.0, null, null, null, null, new Color?(Colors.textMain), null, null, null);
                    }

                    // Art is tinted by data.artTint when present and the owner is present,
                    // otherwise by the deck colour.
                    Draw.Sprite(this.GetArt(state), vec2.x + 1.0, vec2.y, false, false, 0.0, null, null, null, null, new Color?((data.artTint != null && !state.CharacterIsMissing(meta.deck)) ? new Color(data.artTint) : deck.color), null, null, null);
                    if (this.GetMeta().deck != Deck.sasha)
                    {
                        Draw.Sprite(Spr.cardShared_outline, vec2.x + 1.0, vec2.y, false, false, 0.0, null, null, null, null, new Color?(deck.color), null, null, null);
                    }
                    // Corrupted and evilriggs borders are drawn 4 px up and left. vec4 applies the
                    // same shift to every border and rarity sprite below.
                    Vec vec4 = (this.GetMeta().deck == Deck.corrupted || this.GetMeta().deck == Deck.evilriggs) ? new Vec(-4.0, -4.0) : new Vec();

                    // Shard cards choose their border by rarity. Every other deck uses its
                    // registered border.
                    if (meta.deck != Deck.shard)
                    {
                        Draw.Sprite(DB.deckBorders[meta.deck], vec2.x + vec4.x, vec2.y + vec4.y - 1d, false, false, 0.0, null, null, null, null, null, null, null, null);
                    }
                    else
                    {
                        switch (meta.rarity)
                        {
                            case Rarity.uncommon:
                                Draw.Sprite(Spr.cardShared_border_shard_uncommon, vec2.x + vec4.x, vec2.y + vec4.y - 1d, false, false, 0.0, null, null, null, null, null, null, null, null);
                                break;
                            case Rarity.rare:
                                Draw.Sprite(Spr.cardShared_border_shard_rare, vec2.x + vec4.x, vec2.y + vec4.y - 1d, false, false, 0.0, null, null, null, null, null, null, null, null);
                                break;
                            default:
                                Draw.Sprite(Spr.cardShared_border_shard, vec2.x + vec4.x, vec2.y + vec4.y - 1d, false, false, 0.0, null, null, null, null, null, null, null, null);
                                break;
                        }
                    }
                    
                    
                    if (meta.deck != Deck.shard)
                    {
                        // num3 sets how brightly the rarity overlay is drawn for each deck.
                        double num3;
                        // Unlisted decks fall to the default case, so only the named decks change
                        // the brightness.
                        switch (meta.deck)
                        {
                            case Deck.dizzy:
                                num3 = 1.5;
                                break;
                            case Deck.riggs:
                                num3 = 1.5;
                                break;
                            case Deck.peri:
                                num3 = 1.5;
                                break;
                            case Deck.goat:
                                num3 = 2.5;
                                break;
                            case Deck.eunice:
                                num3 = 1.75;
                                break;
                            case Deck.hacker:
                                num3 = 1.0;
                                break;
                            case Deck.trash:
                                num3 = 1.0;
                                break;
                            case Deck.colorless:
                                num3 = 2.5;
                                break;
                            default:
                                num3 = 1.0;
                                break;
                        }
                        if (meta.rarity == Rarity.rare)
                        {
                            Draw.Sprite(Spr.cardShared_rare, vec2.x + vec4.x, vec2.y + vec4.y - 1d, false, false, 0.0, null, null, null, null, new Color?(deck.color.normalize().gain(num3)), BlendMode.Screen, null, null);
                        }
                        else if (meta.rarity == Rarity.uncommon)
                        {
                            Draw.Sprite(Spr.cardShared_uncommon, vec2.x + vec4.x, vec2.y + vec4.y - 1d, false, false, 0.0, null, null, null, null, new Color?(deck.color.normalize().gain(num3)), BlendMode.Screen, null, null);
                        }
                    }
                    if (data.artOverlay is Spr spr)
                    {
                        Draw.Sprite(spr, vec2.x - 2.0, vec2.y - 3.0, false, false, 0.0, null, null, null, null, null, null, null, null);
                    }

                    // Title wrap width is 52 px, narrowed to 40 for jupiter and ares.
                    int num5 = 52;
                    if (meta.deck == Deck.jupiter)
                    {
                        num5 = 40;
                    }

                    if (meta.deck == Deck.ares)
                    {
                        num5 = 40;
                    }

                    // Extra spacing value passed to the title text call, tightened for a few named
                    // cards in the German locale.
                    int num6 = 0;
                    if (DB.currentLocale.locale == "de" && (this is EvasiveShot || this is SecondOpinions || this is DualStun || this is Buckshot))
                    {
                        num6 = -6;
                    }

                    // For high-res locales this first call passes isHighRes in the slot
                    // RenderProvoke sets true for its measure-only call. A title taller than 18 px
                    // is then redrawn with spacing -6.
                    Rect rect3 = Draw.Text(GetFullDisplayName(), vec2.x + 3.0, vec2.y + 2.0, null, deck.titleColor, null, null, new double?((double)num5), null, DB.currentLocale.isHighRes, new int?(7), null, null, null, null, false, (double)num6, 1.0);
                    if (DB.currentLocale.isHighRes)
                    {
                        if (rect3.h > 18.0)
                        {
                            num6 = -6;
                        }
                        rect3 = Draw.Text(GetFullDisplayName(), vec2.x + 3.0, vec2.y + 2.0, null, deck.titleColor, null, null, new double?((double)num5), null, false, new int?(7), null, null, null, null, false, (double)num6, 1.0);
                    }

                    // YellowCardTrash shows no cost. An unaffordable cost fades from grey toward
                    // red as shakeNoAnim rises, so the red flash dies with the shake.
                    if (this is not YellowCardTrash)
                    {
                        BigNumbers.Render(GetCurrentCost(state), vec2.x + 4.0, vec2.y + 18.0, flag2 ? Color.Lerp(deck.color, Colors.white, 0.6f) : Color.Lerp(Colors.textMain.fadeAlpha(0.55), Colors.redd, (float)shakeNoAnim));
                        if (data.unplayable)
                        {
                            Draw.Sprite(Spr.cardShared_unplayable, vec2.x + 2.0, vec2.y + 17.0, false, false, 0.0, null, null, null, null, null, null, null, null);
                        }
                    }

                    // Overlay borders are drawn after the cost and unplayable mark, so they sit on
                    // top of them.
                    if (DB.deckBordersOver.TryGetValue(meta.deck, out var spr2))
                    {
                        Draw.Sprite(spr2, vec2.x + vec4.x, vec2.y + vec4.y - 1d, false, false, 0.0, null, null, null, null, null, null, null, null);
                    }

                    // Trait icons stack upward from (48,70), 8 px per drawn icon, in the order
                    // below. The discount icon is hidden while state.routeOverride is set.
                    int num7 = 0;
                    Vec vec5 = vec2 + new Vec(48.0, 70.0);
                    if (this.discount != 0 && state.routeOverride == null)
                    {
                        Draw.Sprite((this.discount > 0) ? Spr.icons_expensive : Spr.icons_discount, vec5.x, vec5.y - 8 * num7++, false, false, 0.0, null, null, null, null, null, null, null, null);
                    }

                    if (data.floppable)
                    {
                        Draw.Sprite(Spr.icons_floppable, vec5.x, vec5.y - 8 * num7++, false, this.flipped, 0.0, null, null, null, null, null, null, null, null);
                    }

                    // Floppable takes precedence: a card that is both shows only the floppable
                    // icon. Each icon mirrors on a different axis when flipped.
                    if (data.flippable && !data.floppable)
                    {
                        Draw.Sprite(Spr.icons_flippable, vec5.x, vec5.y - 8 * num7++, this.flipped, false, 0.0, null, null, null, null, null, null, null, null);
                    }

                    if (data.singleUse)
                    {
                        Draw.Sprite(Spr.icons_singleUse, vec5.x, vec5.y - 8 * num7++, false, false, 0.0, null, null, null, null, null, null, null, null);
                    }

                    if (data.temporary)
                    {
                        Draw.Sprite(Spr.icons_temporary, vec5.x, vec5.y - 8 * num7++, false, false, 0.0, null, null, null, null, new Color?(Colors.white.fadeAlpha(0.7)), null, null, null);
                    }

                    if (data.exhaust)
                    {
                        Draw.Sprite(Spr.icons_exhaust, vec5.x, vec5.y - 8 * num7++, false, false, 0.0, null, null, null, null, new Color?(Colors.white.fadeAlpha(0.7)), null, null, null);
                    }

                    if (data.infinite)
                    {
                        Draw.Sprite(Spr.icons_infinite, vec5.x, vec5.y - 8 * num7++, false, false, 0.0, null, null, null, null, null, null, null, null);
                    }

                    if (data.recycle)
                    {
                        Draw.Sprite(Spr.icons_recycle, vec5.x, vec5.y - 8 * num7++, false, false, 0.0, null, null, null, null, null, null, null, null);
                    }

                    if (data.retain)
                    {
                        Draw.Sprite(Spr.icons_retain, vec5.x, vec5.y - 8 * num7++, false, false, 0.0, null, null, null, null, null, null, null, null);
                    }

                    if (data.buoyant)
                    {
                        Draw.Sprite(Spr.icons_buoyant, vec5.x, vec5.y - 8 * num7++, false, false, 0.0, null, null, null, null, null, null, null, null);
                    }

                    // rect5 stays default when there is no description or the owner is missing,
                    // and that default is what the localization report receives.
                    Rect rect5 = default(Rect);
                    if (data.description != null && !state.CharacterIsMissing(this.GetMeta().deck))
                    {
                        // Up to 8 description lines, or 7 for an unupgraded WormFood. High-res
                        // locales repeat the title's measure-then-redraw step with a 48 px
                        // threshold and spacing -4.
                        int maxLines = 8;
                        int num8 = 0;
                        if (this is WormFood && this.upgrade == Upgrade.None)
                        {
                            maxLines = 7;
                        }
                        rect5 = Draw.Text(data.description, vec2.x + 4.0, vec2.y + 31.0, null, color, null, null, new double?(51.0), null, DB.currentLocale.isHighRes, new int?(maxLines), new Color?(Colors.black), null, null, null, false, (double)num8, 1.0);
                        if (DB.currentLocale.isHighRes)
                        {
                            if (rect5.h > 48.0)
                            {
                                num8 = -4;
                            }
                            rect5 = Draw.Text(data.description, vec2.x + 4.0, vec2.y + 31.0, null, color, null, null, new double?(51.0), null, false, new int?(maxLines), new Color?(Colors.black), null, null, null, false, (double)num8, 1.0);
                        }
                    }

                    if (reportTextBoxesForLocTest)
                    {
                        CardGallery.ReportFromCard(this, DB.currentLocale.locale, rect3, rect5);
                    }

                    // A positive renderAutopilot puts the move button on the right, a negative one
                    // on the left and mirrored. It turns red with a lock icon when the player ship
                    // cannot move.
                    if (renderAutopilot != null)
                    {
                        var sprite = Spr.buttons_tiderunnerMove;
                        Draw.Sprite(sprite, renderAutopilot > 0 ? (vec2.x + 54) : (vec2.x - 13), vec2.y + 32, renderAutopilot < 0, false, 0.0, null, null, null, null, state.PlayerShipCanMove() ? deck.color : Colors.redd, null, null, null);
                        if (state.PlayerShipCanMove())
                        {
                             Draw.Sprite(renderAutopilot > 0 ? Spr.icons_moveRight : Spr.icons_moveLeft, renderAutopilot > 0 ? (vec2.x + 57) : (vec2.x - 8), vec2.y + 37, false, false, 0.0, null, null, null, null, this.isForeground ? Colors.white : Colors.textBold, null, null, null);

                        }
                        else
                        {
                            Draw.Sprite(Spr.miscUI_locked_movement, renderAutopilot > 0 ? (vec2.x + 57) : (vec2.x - 7), vec2.y + 36, false, false, 0.0, null, null, null, null, this.isForeground ? Colors.redd : Colors.redd, null, null, null);

                        }
                        
                    }

                    // Subclass hook, drawn last on the face and given the shaken draw origin.
                    ExtraRender(g, vec2);
                }
            }
        }

        // '|' binds tighter than '&&', so this reads as no description, not hidden, and either
        // fully drawn or ignoreAnim. Action icons are drawn only when the card has no description
        // text.
        if (data.description == null && !hideFace && this.drawAnim >= 1.0 | ignoreAnim)
        {
            MakeAllActionIcons(g, state);
        }

        // Matches the Push above and is reached on every path, so boxes opened by Render stay
        // balanced.
        g.Pop();
    }

    /// <summary>
    /// A card with upgrade A gets " A" and one with upgrade B gets " B". Any other non-None value
    /// shows " ?".
    /// </summary>
    public string GetFullDisplayName()
    {
        var name = GetLocName();
        return DB.Join(name,
            upgrade == Upgrade.None ? "" : upgrade == Upgrade.A ? " A" : upgrade == Upgrade.B ? " B" : " ?");
    }

    /// <summary>
    /// One row per action, 12 px apart, with the block centred on y 50 using -6 per action. For
    /// example, 3 actions place rows at y 32, 44 and 56. The list comes fresh from
    /// GetActionsOverridden, so setting stunEnemy here changes only what is displayed.
    /// </summary>
    public void MakeAllActionIcons(G g, State s)
    {
        List<CardAction> list = GetActionsOverridden(s, s.route as Combat ?? DB.fakeCombat);
        int num = list.Count * -6;
        // No icons while the owner is missing or mid-flip. These returns come after the list is
        // built but before anything is pushed.
        if (s.CharacterIsMissing(GetMeta().deck))
        {
            return;
        }

        if (this.flipAnim != 0.0)
        {
            return;
        }
        // Running resource counts. Each enabled action uses some of them up, so later actions
        // show, for example, unpaid shard pips or no stun when charges run out.
        int shardAvailable = s.ship.Get(Status.shard);
        int stunChargeAvailable = s.ship.Get(Status.stunCharge);
        int bubbleJuiceAvailable = s.ship.Get(Status.bubbleJuice);
        bool toStun = false;

        foreach (var art in s.EnumerateAllArtifacts())
        {
            if (art.ModifyAttacksToStun(s, s.route as Combat) == true)
            {
                toStun = true;
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            CardAction cardAction = list[i];

            if (cardAction is AAttack att)
            {
                if (toStun)
                {
                    att.stunEnemy = true;
                }
            }

            // The first call only measures. Its width centres the row on x 29 before the second
            // call draws it.
            int num2 = RenderAction(g, s, cardAction, true, shardAvailable, stunChargeAvailable, bubbleJuiceAvailable);
            g.Push(null, new Rect(29 - num2 / 2, 50 + num + i * 12, 10.0, 0.0) + this.GetShakeOffset(g));
            RenderAction(g, s, cardAction, false, shardAvailable, stunChargeAvailable, bubbleJuiceAvailable);
            if (!cardAction.disabled)
            {
                if (cardAction.shardcost is int num3)
                {
                    shardAvailable -= num3;
                }

                // A stun charge is consumed only by attacks that are not already stunning, and
                // bubble juice only by spawns that are not already shielded. Disabled actions
                // consume nothing.
                if (cardAction is AAttack { stunEnemy: false } && stunChargeAvailable > 0)
                {
                    stunChargeAvailable--;
                }
                if (cardAction is ASpawn { thing.bubbleShield: false } && bubbleJuiceAvailable > 0)
                {
                    bubbleJuiceAvailable--;
                }
            }

            g.Pop();
        }
    }

    /// <summary>
    /// Lays out one action's icons left to right with the cursor num and returns the total width in
    /// pixels. With dontDraw it only advances num, which is how MakeAllActionIcons measures. An
    /// action with no icon returns 0 before any shard pips are laid out.
    /// </summary>
    public static int RenderAction(G g, State state, CardAction action, bool dontDraw = false, int shardAvailable = 0, int stunChargeAvailable = 0, int bubbleJuiceAvailable = 0)
    {
        bool isFirst = true;
        int num = 0;
        int iconWidth = 8;
        int iconNumberPadding = 2;
        int numberWidth = 6;
        Color spriteColor = action.disabled ? Colors.disabledIconTint : new Color("ffffff");
        if (!action.GetIcon(state).HasValue)
        {
            return 0;
        }

        // Puts a 4 px gap before every icon but the first, then 8 px for the icon. Without xHint,
        // an amount adds 2 px plus 6 px per character, so 12 takes 8+2+12 = 22 px. With xHint -2
        // the cursor instead advances 8 + 2+3 for the minus + 3+4 for the magnitude + 2+8 for the
        // X icon, 30 in all.
        void RenderIcon(Spr icon, int? amount = null, Color? textColor = null, bool flipY = false, int? x = null)
        {
            if (!isFirst)
            {
                num += 4;
            }
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(icon, vec.x, vec.y, false, flipY, 0.0, null, null, null, null, new Color?(spriteColor), null, null, null);
                g.Pop();
            }
            num += iconWidth;
            if (amount != null)
            {
                int valueOrDefault = amount.GetValueOrDefault();
                if (x == null)
                {
                    num += iconNumberPadding;
                    string text = DB.IntStringCache(valueOrDefault);
                    if (!dontDraw)
                    {
                        Vec vec2 = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                        BigNumbers.Render(valueOrDefault, vec2.x, vec2.y, textColor ?? Colors.textMain);
                        g.Pop();
                    }
                    num += text.Length * numberWidth;
                }
            }
            if (x != null)
            {
                if (x < 0)
                {
                    num += iconNumberPadding;
                    if (!dontDraw)
                    {
                        Vec vec3 = g.Push(null, new Rect(num - 2, 0.0, 0.0, 0.0)).rect.xy;
                        Draw.Sprite(Spr.icons_minus, vec3.x, vec3.y - 1d, false, false, 0.0, null, null, null, null, action.disabled ? new Color?(spriteColor) : textColor, null, null, null);
                        g.Pop();
                    }
                    num += 3;
                }
                if (Math.Abs(x.Value) > 1)
                {
                    num += (iconNumberPadding + 1);
                    if (!dontDraw)
                    {
                        Vec vec4 = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                        BigNumbers.Render(Math.Abs(x.Value), vec4.x, vec4.y, textColor ?? Colors.textMain);
                        g.Pop();
                    }
                    num += 4;
                }
                num += iconNumberPadding;
                if (!dontDraw)
                {
                    Vec vec5 = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                    Draw.Sprite(Spr.icons_x_white, vec5.x, vec5.y - 1d, false, false, 0.0, null, null, null, null, action.GetIcon(state)?.color, null, null, null);
                    g.Pop();
                }

                num += 8;
            }
            
            isFirst = false;
        }

        // Each shard pip overlaps its neighbour by 1 px, so it advances the cursor by a net 6. Two
        // pips take 12 px, and the caller then adds 3.
        void RenderCost(bool costMet)
        {
            num--;
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(costMet ? Spr.icons_shardcost : Spr.icons_shardcostoff, vec.x, vec.y, false, false, 0.0, null, null, null, null, new Color?(spriteColor), null, null, null);
                g.Pop();
            }
            num += (iconWidth - 1);
        }

        void RenderOutgoing()
        {
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(Spr.icons_outgoing, vec.x, vec.y, false, false, 0.0, null, null, null, null, new Color?(spriteColor), null, null, null);
                g.Pop();
            }
            num += iconWidth;
        }

        // Draws the discount and temporary markers, then closes the bracket opened by
        // RenderAllCards(false) earlier in RenderAction.
        void RenderACardOfferingDummyHelper(ACardOfferingDummyHelper aDummy)
        {
            if (aDummy.discount < 0)
                RenderDiscount();
            if (aDummy.makeAllCardsTemporary)
                RenderTemporary();
            RenderAllCards(true);
        }

        void RenderAllCards(bool flip)
        {
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(Spr.miscUI_thin_paren, vec.x, vec.y, flip, false, 0.0, null, null, null, null, new Color?(Colors.textMain), null, null, null);
                g.Pop();
            }
            num += 1;
        }

        // Shows the icon's number in faded parentheses after the main icon. Draw.Text is first
        // called with true only to measure the number's width, then again to draw it.
        void RenderProvoke()
        {
            if(state.route is Combat cmbt)
            {
                var iCol = action.GetIcon(state)?.color ?? Colors.textMain;
                var iNum = action.GetIcon(state)?.number;
                if(iNum!= null)
                {
                    var amt = iNum.GetValueOrDefault();
                    num += 5;
                    if (!dontDraw)
                    {
                        Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                        Draw.Sprite(Spr.miscUI_thin_paren, vec.x-1, vec.y-1, false, false, 0.0, null, null, null, null, new Color?(iCol.fadeAlpha(0.5)), null, null, null);
                        g.Pop();
                    }
                    num += 3;
                    var str = DB.IntStringCache(amt);
                    var metric = Draw.Text(str, 0, 0, null, new Color?(iCol), null, null, null, null, true, null, new Color?(Colors.black), null, null, null, true, 0.0, 1.0);
                    if (!dontDraw)
                    {
                        Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                        Draw.Text(str, vec.x, vec.y+2, null, new Color?(iCol), null, null, null, null, false, null, new Color?(Colors.black), null, null, null, true, 0.0, 1.0);
                        g.Pop();
                    }
                    num += (int)metric.w;
                    if (!dontDraw)
                    {
                        Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                        Draw.Sprite(Spr.miscUI_thin_paren, vec.x - 1, vec.y - 1, true, false, 0.0, null, null, null, null, new Color?(iCol.fadeAlpha(0.5)), null, null, null);
                        g.Pop();
                    }
                    num += 3;
                }
            }
        }

        void RenderTemporary()
        {
            num++;
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(Spr.icons_temporary, vec.x, vec.y, false, false, 0.0, null, null, null, null, new Color?(spriteColor), null, null, null);
                g.Pop();
            }
            num += iconWidth;
        }

        void RenderDiscount()
        {
            num++;
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(Spr.icons_discount, vec.x, vec.y, false, false, 0.0, null, null, null, null, new Color?(spriteColor), null, null, null);
                g.Pop();
            }
            num += iconWidth;
        }

        // Resets isFirst after the spawn icon, so the next icon, such as the bubble shield,
        // follows with no 4 px gap.
        void RenderSpawnAction(ASpawn aSpawn)
        {
            if (aSpawn.offset < 0)
            {
                RenderIcon(Spr.icons_spawnOffsetLeft, aSpawn.offset * -1, Colors.spawnOffset);
            }
            else if (aSpawn.offset > 0)
            {
                RenderIcon(Spr.icons_spawnOffsetRight, aSpawn.offset, Colors.spawnOffset);
            }
            else
            {
                RenderIcon(Spr.icons_spawn);
            }
            isFirst = true;
            num += 2;
        }

        void RenderBubbleShield()
        {
            num += 3;
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num - 2, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(Spr.icons_bubbleShield, vec.x, vec.y, false, false, 0.0, null, null, null, null, new Color?(spriteColor), null, null, null);
                g.Pop();
            }
            num += (iconWidth - 1);
        }

        void RenderExhaustHand()
        {
            num += 4;
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num - 2, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(Spr.icons_dest_hand, vec.x, vec.y, false, false, 0.0, null, null, null, null, new Color?(spriteColor), null, null, null);
                g.Pop();
            }
            num += (iconWidth - 1);
        }

        // Only for status actions in Set mode: draws "=" and the amount after the status icon,
        // with a net advance of 13 px.
        void RenderStatusAction(AStatus astat)
        {
            num += 6;
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num - 2, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Text("=", vec.x - 2, vec.y + 2, null, new Color?(action.disabled ? Colors.disabledText : Colors.textMain), null, null, null, null, false, null, new Color?(Colors.black), null, null, null, true, 0.0, 1.0);
                BigNumbers.Render(astat.statusAmount, vec.x + 4, vec.y, Colors.textMain);
                g.Pop();
            }
            num += (iconWidth + 1);
        }

        void RenderPlus()
        {
            num += 3;
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num + 1, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(Spr.icons_plus, vec.x, vec.y, false, false, 0.0, null, null, null, null, new Color?(action.disabled ? spriteColor : Colors.textMain), null, null, null);
                g.Pop();
            }
            num += (iconWidth - 1);
        }

        void RenderStatusIcon(Status status)
        {
            num += 3;
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num - 1, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(DB.statuses[status].icon, vec.x, vec.y, false, false, 0.0, null, null, null, null, new Color?(spriteColor), null, null, null);
                g.Pop();
            }
            num += (iconWidth - 1);
        }

        // Prefixes an "X =" hint and advances a net 16 px.
        void RenderVariableHint()
        {
            num--;
            if (!dontDraw)
            {
                Vec vec = g.Push(null, new Rect(num, 0.0, 0.0, 0.0)).rect.xy;
                Draw.Sprite(Spr.icons_x, vec.x + 1, vec.y - 1, false, false, 0.0, null, null, null, null, new Color?(spriteColor), null, null, null);
                Draw.Text("=", vec.x + 12, vec.y + 2, null, new Color?(action.disabled ? Colors.disabledText : Colors.textMain), null, null, null, null, false, null, new Color?(Colors.black), null, null, null, true, 0.0, 1.0);
                g.Pop();
            }
            num += (iconWidth + 9);
        }

        // The order of the blocks below is the on-card order: shard pips, outgoing marker, spawn,
        // variable hint, the opening bracket, the main icon, then the suffixes.
        if (action.shardcost is int value)
        {
            for (int i = 1; i <= value; i++)
            {
                RenderCost(shardAvailable >= i);
            }

            num += 3;
        }

        if (action is AStatus { targetPlayer: false } aStatus)
        {
            RenderOutgoing();
        }

        // Pulls the stun-ship icon 9 px left, which also shrinks the returned width.
        if (action is AStunShip)
        {
            num -= 9;
        }
        if (action is ASpawn aSpawn)
        {
            RenderSpawnAction(aSpawn);
        }

        if (action is AVariableHint { hand: not false } or AVariableHint { status: not null })
        {
            RenderVariableHint();
        }

        if (action is ACardOfferingDummyHelper)
        {
            RenderAllCards(false);
        }

        Icon? icon = action.GetIcon(state);
        if (icon != null)
        {
            Icon valueOrDefault = icon.GetValueOrDefault();
            RenderIcon(valueOrDefault.path, valueOrDefault.number, action.disabled ? Colors.disabledText : valueOrDefault.color, valueOrDefault.flipY, action.xHint);
        }

        if (action is ACardOfferingDummyHelper dummyAct)
        {
            RenderACardOfferingDummyHelper(dummyAct);
        }

        if (action is AStatus { mode: AStatusMode.Set } setStatus)
        {
            RenderStatusAction(setStatus);
        }

        // A bubble is shown for already shielded spawns and, as a preview, whenever bubble juice
        // remains to be spent.
        if (action is ASpawn bubbleSpawn && (bubbleSpawn.thing.bubbleShield || bubbleJuiceAvailable >= 1))
        {
            RenderBubbleShield();
        }

        if (action is AExhaustEntireHand)
        {
            RenderExhaustHand();
        }

        // Discard with no count reuses the hand icon, with cursor adjustments that give it a net
        // width of 8 px.
        if (action is ADiscard { count: null })
        {
            num -= 1;
            RenderExhaustHand();
            num -= 2;
        }

        // Tucks a plus sign and a second status icon 4 px closer after the main icon.
        if (action is AVariableHint { secondStatus: not null } hint2)
        {
            num -= 4;
            RenderPlus();
            RenderStatusIcon(hint2.secondStatus.Value);
        }

        if (action.xHint.HasValue)
        {
            RenderProvoke();
        }

        if (action is AAttack att)
        {
            if (att.status is Status badstat)
            {
                RenderIcon(DB.statuses[badstat].icon, att.statusAmount, Colors.redd);
            }
            // Stun is also shown as a preview while stun charges remain. The 2 px pull-back
            // tightens the gap before it.
            if (att.stunEnemy || stunChargeAvailable > 0)
            {
                num -= 2;
                RenderIcon(Spr.icons_stun, null, Colors.redd);
            }

            if (att.weaken)
            {
                RenderIcon(Spr.icons_weak, null, Colors.redd);
            }

            if (att.brittle)
            {
                RenderIcon(Spr.icons_brittle, null, Colors.redd);
            }

            if (att.armorize)
            {
                RenderIcon(Spr.icons_armor, null, Colors.redd);
            }

            if (att.moveEnemy < 0)
            {
                RenderIcon(Spr.icons_moveLeftEnemy, Math.Abs(att.moveEnemy), Colors.redd);
            }

            if (att.moveEnemy > 0)
            {
                RenderIcon(Spr.icons_moveRightEnemy, Math.Abs(att.moveEnemy), Colors.redd);
            }
        }

        // The returned width includes every negative adjustment above, so it can be smaller than
        // the sum of the icons drawn.
        return num;
}

    /// <summary>
    /// The horizontal shake runs 4 sine cycles per unit of shakeNoAnim with amplitude
    /// shakeNoAnim*1.5 px, rounded, so it shrinks as UpdateAnimation decays the value. Corrupted
    /// cards also jitter: the sample changes 18 times a second, offset by seed, and on samples
    /// below 0.1 a small rounded offset of up to ±1.5 px per axis is added.
    /// </summary>
    private Vec GetShakeOffset(G g)
    {
        Vec vec = new Vec(Math.Round(Math.Sin(this.shakeNoAnim * Math.PI * 2.0 * 4.0) * (this.shakeNoAnim * 1.5)), 0.0);
        if (this.GetMeta().deck == Deck.corrupted)
        {
            double num = Mutil.Rand(Math.Round(g.state.time * 18.0) + this.seed);
            if (num < 0.1)
            {
                vec += (new Vec(Mutil.Rand(num) - 0.5, Mutil.Rand(num + 0.1) - 0.5) * 3.0).round();
            }
        }
        return vec;
    }

    /// <summary>
    /// Fallback order: owner-missing art, then data.art, then registered art for the type name,
    /// then the deck's default art.
    /// </summary>
    public Spr GetArt(State s)
    {
        if (s.CharacterIsMissing(this.GetMeta().deck))
        {
            return Spr.cards_OwnerMissing;
        }

        if (GetDataWithOverrides(s).art is Spr spr)
        {
            return spr;
        }

        Spr result;
        if (DB.cardArt.TryGetValue(this.Key(), out result))
        {
            return result;
        }

        return DB.cardArtDeckDefault[this.GetMeta().deck];
    }

    /// <summary>
    /// Adds the combat margin origin to the card rect, which UpgradeFX does not, so the two effects
    /// are placed in different coordinate spaces.
    /// </summary>
    public void ExhaustFX()
    {
        ParticleBursts.CardExhaust(this.GetScreenRect() + this.pos + new Vec(Combat.marginRect.x, Combat.marginRect.y));
    }

    public void UpgradeFX(ParticleSystem particles)
    {
        ParticleBursts.CardUpgradeFX(particles, this.GetScreenRect() + this.pos, this.upgrade);
    }

    public virtual void ExtraRender(G g, Vec v)
    {

    }   

    /// <summary>
    /// Runs after the UI pass. Foreground is set only for a fully drawn, hovered card, and next
    /// frame UpdateAnimation, GetScreenRect and Render read it.
    /// </summary>
    public void OnAfterUI(G g, Box b)
    {
        this.isForeground = (this.drawAnim >= 1.0 && b.IsHover());
    }
}
