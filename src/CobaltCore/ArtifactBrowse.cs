/*
 * Shows a scrollable collection screen of every released artifact, grouped into one section per
 * character deck, with owned artifacts drawn unlocked and the rest locked. Render rebuilds the
 * grouping and layout every frame, drawing the sections top to bottom. It records each artifact's
 * vertical offset, and on the next frame a gamepad-focused artifact uses that offset to pull
 * scrollTarget so it stays on screen. The back button, gamepad B or Escape close the route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torberel.text;

namespace CobaltCore;

public partial class ArtifactBrowse : Route, OnInputPhase, OnMouseDown
{
    public const double CARD_Y_SCREEN_MARGIN = 50.0;
    public double scroll = 0.0;
    public double scrollTarget = 0.0;

    /// <summary>
    /// Holds the y offset of each artifact within the list (section offset plus row offset, before
    /// scrolling). Render clears and refills it each frame, so the gamepad lookup reads the
    /// previous frame's layout.
    /// </summary>
    private Dictionary<UIKey, double> artifactToScrollYCache = new();

    public void OnInputPhase(G g, Box b)
    {
        if (Input.GetGpDown(Btn.B))
            g.CloseRoute(this);
        else if (Input.GetKeyDown(Microsoft.Xna.Framework.Input.Keys.Escape))
            g.CloseRoute(this);
    }

    public void OnMouseDown(G g, Box b)
    {
        if (b.key == UK.artifactBrowse_back)
        {
            Audio.Play(FSPRO.Event.Click);
            g.CloseRoute(this);
        }
    }

    public override void Render(G g)
    {
        var innate = from a in DB.artifacts where DB.releasedArtifacts.Contains(a.Key) select a;
        var artsPerChar = innate.GroupBy(kv => DB.artifactMetas[kv.Key].owner).ToDictionary(o => o.Key, o => o.ToList());
        var unlocked = g.state.storyVars.GetUnlockedChars();
        // Colorless is moved to the front whether or not it is unlocked. Catartifact is appended
        // last only when colorless is unlocked.
        var order = unlocked.ToList();
        order.Remove(Deck.colorless);
        order.Insert(0, Deck.colorless);
        if (unlocked.Contains(Deck.colorless))
            order.Add(Deck.catartifact);

        // Decks with no released artifacts are dropped. OrderBy on the boss flag puts non-boss
        // artifacts (false) before boss ones, and because it is stable each group keeps its order.
        var charsSorted = (
            from deck in order
            where artsPerChar.ContainsKey(deck)
            select (deck, ((IEnumerable<KeyValuePair<string, Type>>)artsPerChar[deck]).OrderBy(kv => DB.artifactMetas[kv.Key].pools.Contains(ArtifactPool.Boss)).ToList())
            ).ToList();

        ScrollUtils.ReadScrollInputAndUpdate(g.dt, 280, ref scroll, ref scrollTarget);
        if (Input.gamepadIsActiveInput && Input.currentGpKey.HasValue)
        {
            if (artifactToScrollYCache.TryGetValue(Input.currentGpKey.Value, out double target)){
                // Scroll grows more negative going down, so the offset is negated. With a cached
                // offset of 200, scrollTarget is clamped to between -180 and -80.
                target = -target;
                scrollTarget = Mutil.Clamp(scrollTarget, target + 20, target + 120);
            }
        }
        var iScroll = (int)scroll;

        SharedArt.DrawEngineering(g);

        Draw.Text(Loc.T("artifactBrowse.title", "ARTIFACTS"), 240, 24 + iScroll, DB.stapler, Colors.textMain, align: TAlign.Center);
        Draw.Text(Loc.T("artifactBrowse.onwed", "Owned: {0} of {1}", g.state.storyVars.artifactsOwned.Count, innate.Count()), 240, 44 + iScroll, null, Colors.textMain.fadeAlpha(0.5), align: TAlign.Center);

        g.Push(onInputPhase: this);

        SharedArt.ButtonText(g, new Vec(413, 228), UK.artifactBrowse_back, Loc.T("uiShared.btnBack"), null, null, false, this, null, null, null, null, false, false, false, false, Btn.B, null, null, null, 0, CARD_Y_SCREEN_MARGIN, 0, 1);

        const int maxPerRow = 9;
        const int cardXSkip = 25;
        const int cardYSkip = 25;
        const int sectionYStart = 70;
        const int sectionYSkip = 14;
        double y = 0;
        artifactToScrollYCache.Clear();
        foreach (var (deck, artifacts) in charsSorted)
        {
            var col = 0;
            var row = 0;
            // The section's left edge centres a nine-column grid on x 240: 240 - 225/2 gives 240 -
            // 112 = 128 under integer division.
            Vec box = g.Push(null, new Rect(240 - maxPerRow * cardXSkip / 2, sectionYStart + iScroll + y, 0, y)).rect.xy;
            var name = Character.GetDisplayName(deck.Key(), g.state);
            var count = artifacts.Count(kv => g.state.storyVars.artifactsOwned.Contains(kv.Key)); // How many we've discovered
            var total = artifacts.Count;

            Draw.Text(Loc.T("artifactBrowse.sectionTitle", "{0}: {1} of {2}", name, count, total), box.x, box.y, color: Colors.textMain);

            foreach (var (k, v) in artifacts)
            {
                var artifact = (Artifact)System.Activator.CreateInstance(v);
                bool locked = !g.state.storyVars.artifactsOwned.Contains(k);

                // Wraps to a new row after nine artifacts.
                if (col >= maxPerRow)
                {
                    col = 0;
                    row++;
                }
                // Positions are relative to the section box, and row 0 starts 14 below the header.
                // For example, the eleventh artifact lands at column 1, row 1, which is (25, 39).
                Vec p = new(col++ * cardXSkip, row * cardYSkip + sectionYSkip);
                artifactToScrollYCache[artifact.UIKey()] = p.y + y;

                // Only owned boss artifacts get the blue glow.
                if (!locked && artifact.GetMeta().pools.Contains(ArtifactPool.Boss))
                    Glow.Draw(box + p + new Vec(5, 5), 30, new Color(0, 0.5, 1, 1).gain(0.3));

                artifact.Render(g, p, locked, true, false);
            }
            // Advances by the header plus whole rows. Ten artifacts need 14 + ceil(10/9)*25 = 64.
            y += sectionYSkip + Math.Ceiling((double)artifacts.Count / maxPerRow) * cardYSkip;
            g.Pop();
        }
        // Matches the g.Push(onInputPhase: this) made before the button.
        g.Pop();
    }
}
