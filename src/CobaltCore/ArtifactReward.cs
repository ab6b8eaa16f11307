/*
 * Builds and presents a pick-one artifact reward. GetOffering keeps the artifact types that pass
 * the blocklist from GetBlockedArtifacts and the owner-deck, pool and not-already-owned filters.
 * It shuffles them with the state's offering RNG (or an override) and instantiates the first
 * count. GetBlockedArtifacts derives run-specific exclusions from ship parts, base energy, deck
 * contents, ship key and held artifacts. Render stacks the offered artifacts as buttons around y
 * 144, and OnMouseDown hands a clicked one to its character or, via the skip button, closes
 * without taking anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torberel.text;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public partial class ArtifactReward : Route, OnMouseDown
{
    private bool playedIntroSound;
    /// <summary>
    /// Fractional particle budget that gains 200 per second of frame time for each boss row drawn.
    /// One border particle is spawned per whole unit.
    /// </summary>
    private double pendingRarityParticles;

    public List<Artifact> artifacts = new();
    /// <summary>
    /// One particle system is shared by every row and rendered once per frame before the rows.
    /// </summary>
    private ParticleSystem particles = new()
    {
        blend = BlendMode.Screen,
        gradient = new List<Color> { Colors.white, Colors.black }
    };
    /// <summary>
    /// When false, no skip button is drawn, so leaving requires picking an artifact.
    /// </summary>
    public bool canSkip = true;

    public override bool GetShowOverworldPanels()
    {
        return true;
    }

    public override bool CanBePeeked()
    {
        return true;
    }

    // Appends cards and decks based on what the player owns, then picks some
    // things they haven't picked already.
    public static List<Artifact> GetOffering(State s, int count, Deck? limitDeck = null,
        List<ArtifactPool> limitPools = null, Rand rngOverride = null)
    {
        // Eligible owners are each crew member's deck, plus catartifact when a crew member is
        // colorless, plus colorless always. Duplicates are harmless because the list is only used
        // with Contains.
        var charDecks = new List<Deck?>();
        foreach (var c in s.characters)
        {
            charDecks.Add(c.deckType);
            if (c.deckType == Deck.colorless)
                charDecks.Add(Deck.catartifact);
        }

        charDecks.Add(Deck.colorless);

        // Null pools default to Common only, so the null test on limitPools below always passes.
        limitPools ??= new List<ArtifactPool> { ArtifactPool.Common };

        // Held artifacts are excluded by exact runtime type.
        var ownedTypes = s.EnumerateAllArtifacts().Select(art => art.GetType()).ToHashSet();
        var blocklist = GetBlockedArtifacts(s);
        var filtered = DB.artifacts.Values.Where(ty =>
        {
            // Global blocking
            if (blocklist.Contains(ty)) return false;
            var attributes = Attribute.GetCustomAttributes(ty);
            // A type without an ArtifactMeta attribute is judged by a default-constructed
            // ArtifactMeta.
            var meta = (attributes.FirstOrDefault(a => a is ArtifactMeta) as ArtifactMeta) ?? new ArtifactMeta();
            if (limitDeck != null && meta.owner != limitDeck) return false;
            // An artifact passes if it belongs to at least one requested pool.
            if (limitPools != null && !limitPools.Any(p => meta.pools.Contains(p))) return false;
            if (ownedTypes.Contains(ty)) return false;
            if (!charDecks.Contains(meta.owner)) return false;

            return true;
        }).ToList();

        var offering = new List<Artifact>();
        // Take yields fewer than count when fewer candidates survive, possibly none, in which case
        // Render closes the route at once.
        foreach (var artifact in filtered.Shuffle(rngOverride ?? s.rngArtifactOfferings).Take(count))
            offering.Add((Artifact)Activator.CreateInstance(artifact));
        return offering;
    }

    private static HashSet<Type> GetBlockedArtifacts(State s)
    {
        var res = new HashSet<Type>();

        // No cannon, don't roll relevant boss artifacts
        if (!s.ship.parts.Any(p => p.type == PType.cannon))
        {
            res.Add(typeof(GlassCannon));
            res.Add(typeof(Recalibrator));
            res.Add(typeof(RicochetPaddle));
        } 
        // With the demo flag set, RicochetPaddle is blocked even when a cannon exists.
        if (FeatureFlags.Demo != null) res.Add(typeof(RicochetPaddle));

        // Don't roll low energy boss artifact
        if (s.ship.baseEnergy < 3)
        {
            res.Add(typeof(Genesis));
        }
        
        // Don't roll exhaust cards if there are no exhaust cards
        // Don't roll retain artifacts if all cards are retain
        var exhaustExists = false;
        // CorruptedCore cards are ignored by both checks. An empty deck leaves exhaustExists false
        // and allRetain true, which blocks both SafetyLock and StickyNote.
        var allRetain = true;
        foreach (var card in s.deck)
        {
            if (card.GetDataWithOverrides(s).exhaust && card is not CorruptedCore) exhaustExists = true;
            if (!card.GetDataWithOverrides(s).retain && card is not CorruptedCore) allRetain = false;
        }
        if (!exhaustExists) res.Add(typeof(SafetyLock));
            
        // Sticky Note
        if (allRetain) res.Add(typeof(StickyNote));


        // Artemis required
        if (s.ship.key != "artemis") res.Add(typeof(HunterWings));

        // Jupiter required
        if (!s.EnumerateAllArtifacts().Any(a => a is ShieldPrep)) res.Add(typeof(WarpMastery));
        // Each upgraded artifact is offered only while its base artifact is held.
        if (!s.EnumerateAllArtifacts().Any(a => a is AresCannon)) res.Add(typeof(AresCannonV2));
        if (!s.EnumerateAllArtifacts().Any(a => a is ControlRods)) res.Add(typeof(ControlRodsV2));
        if (!s.EnumerateAllArtifacts().Any(a => a is JupiterDroneHub)) res.Add(typeof(JupiterDroneHubV2));
        if (s.ship.key != "jupiter") res.Add(typeof(RadarSubwoofer));

        // Battery required
        if (!s.EnumerateAllArtifacts().Any(a => a is GeminiCore)) res.Add(typeof(GeminiCoreBooster));

        return res;
    }

    public void OnMouseDown(G g, Box b)
    {
        // ValueFor reads the row index from a key built with UK.artifactReward_artifact. The index
        // is bounds-checked against the current list.
        if (b.key?.ValueFor(UK.artifactReward_artifact) is int i && i < artifacts.Count)
        {
            Audio.Play(FSPRO.Event.Click);
            // The taken artifact flies from where its icon was last drawn on this screen.
            artifacts[i].animation = artifacts[i].lastScreenPos;
            g.state.SendArtifactToChar(artifacts[i]);
            g.CloseRoute(this);
        }
        if (b.key == UK.artifactReward_skip)
        {
            Audio.Play(FSPRO.Event.Click);
            g.CloseRoute(this);
        }
    }

    public override void Render(G g)
    {
        // An empty offering closes the route without drawing anything.
        if (artifacts.Count == 0)
        {
            g.CloseRoute(this);
            return;
        }

        if (!playedIntroSound)
        {
            playedIntroSound = true;
        }

        const int width = 180;
        const int height = 29;

        SharedArt.DrawEngineering(g);

        Draw.Text(Loc.T("artifactReward.title", "PICK AN ARTIFACT"), 240, 44, DB.stapler, Colors.textMain, align: TAlign.Center);
        Draw.Text(Loc.T("artifactReward.info", "Artifacts are held by the ship's crew and change the rules of combat.\nYou can have multiple on each crewmate."), 240, 69, null, Colors.textMain.gain(0.5), maxWidth: 300, align: TAlign.Center);

        if (canSkip)
            SharedArt.ButtonText(g, new Vec(210, 205), UK.artifactReward_skip, Loc.T("uiShared.btnSkipRewards"), null, Colors.textMain.gain(0.5), false, this, null, null, null, null, false, false, false, false, null, null, null, null, 0, 60, 0, 1);

        particles.Render(g.dt, null);
        
        // Draw artifacts
        for (int i = 0; i < artifacts.Count; i++)
        {
            var artifact = artifacts[i];

            // Rows are centred on y 144 with 27 pixels between them. For three artifacts, floor((i
            // - 1.5) * 27) gives -41, -14 and 13, so the rows sit at y 103, 130 and 157, and x is
            // 240 - 90 = 150.
            Box box = g.Push(new UIKey(UK.artifactReward_artifact, i),
                new Rect(240 - width / 2, 144 + Math.Floor((i - artifacts.Count / 2.0) * (height - 2)), width, height), onMouseDown: this);
            Vec pos = box.rect.xy;

            var isBoss = artifact.GetMeta().pools.Contains(ArtifactPool.Boss);
            var meta = artifact.GetMeta();
            DeckDef deck = DB.decks[meta.owner];
            var characterName = Character.GetDisplayName(meta.owner, g.state);

            if (isBoss)
            {
                pendingRarityParticles += g.dt * 200;
                // The loop runs the budget down to zero or just below, carrying the leftover
                // fraction into the next frame. With dt 0.02, four particles are spawned.
                while (pendingRarityParticles > 0)
                {
                    ParticleBursts.RarityBorderParticle(particles, box.rect, deck.color.gain(Mutil.NextRand() > 0.5 ? 0.25 : 0.5));
                    pendingRarityParticles -= 1;
                }
                
                Draw.Sprite(Spr.buttons_artifact_glow, pos.x - 8, pos.y - 8, color: deck.color.gain(0.5), blend: BlendMode.Screen);
            }
            Draw.Sprite(box.IsHover() ? Spr.buttons_artifact_hover : Spr.buttons_artifact_normal, pos.x, pos.y,
                color: deck.color);

            if (box.IsHover())
                g.tooltips.Add(pos + new Vec(width + 3, 2), artifact.GetTooltips());

            // Hovering shifts the row's content down one pixel.
            Vec offset = pos + new Vec(0, box.IsHover() ? 1 : 0);

            //center on the icon!
            Vec iconSize = new(14, 14);
            var iconPos = offset + iconSize;
            // This equals the sprite's top-left (offset plus 7,7). OnMouseDown copies it into the
            // artifact's animation when the artifact is taken.
            artifact.lastScreenPos = iconPos + new Vec(-7, -7);
            Draw.Sprite(artifact.GetSprite(), (int)(iconPos.x - iconSize.x / 2), (int)(iconPos.y - iconSize.y / 2));

            // Name tag
            String title = artifact.GetLocName();
            
            // The owner name is omitted for colorless artifacts.
            String subtitle = (meta.owner != Deck.colorless? characterName + " ": "") + (isBoss ? Loc.T("artifactReward.bossArtifactSuffix", "Boss Artifact") : Loc.T("artifactReward.artifactSuffix", "Artifact"));
            Draw.Text(title, offset.x + 32, offset.y + 7, color: deck.color, outline: Colors.black);
            Draw.Text(subtitle, offset.x + 32, offset.y + 15, null, null, deck.color.fadeAlpha(0.4), outline: Colors.black);
            // Matches the Push made for this row.
            g.Pop();
        }
    }
}
