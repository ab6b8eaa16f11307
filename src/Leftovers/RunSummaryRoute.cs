/*
 * Draws a scrollable end-of-run summary from a RunSummary, showing the result, decks, stats,
 * artifacts and cards. Render runs every frame: it advances the slide-in and scroll, lays the
 * content out top to bottom with a running offset, and stores the final height in maxY, which the
 * next frame uses as its scroll limit. Card, artifact and character objects are built lazily from
 * DB type tables and cached so they are not recreated each frame. The button, gamepad B and Escape
 * all close the route through LeaveScreen. TryLoadMostRecent builds the route from the first entry
 * of a slot's run list, or returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torberel.text;
using Microsoft.Xna.Framework.Input;

namespace Leftovers;

public class RunSummaryRoute: Route, OnInputPhase, OnMouseDown
{
    public double introAnimTime;
    public RunSummary runSummary;
    public double scroll;
    public double scrollTarget;
    public double maxY;
    
    /// <summary>
    /// Keyed by type name; a name missing from DB is never cached, so it is looked up again on
    /// every frame.
    /// </summary>
    private Dictionary<string, Card> cardCache = new Dictionary<string, Card>();
    private Dictionary<string, Artifact> artifactCache = new Dictionary<string, Artifact>();
    private Dictionary<Deck, Character> characterCache = new Dictionary<Deck, Character>();

    
    public override bool GetShowCockpit ()
    {
        return false;
    }
    public override bool CanBeDeadHere ()
    {
        return true;
    }

    public override void Render(G g)
    {
        // The slide-in is read before introAnimTime advances, so the first frame uses time zero.
        var slideIn = Vault.GetSlideIn(introAnimTime);
        introAnimTime += g.dt;
        // The limit comes from the previous frame's maxY; on the first frame maxY is 0, so the
        // limit passed is -240.
        ScrollUtils.ReadScrollInputAndUpdate(g.dt, (int)maxY - 240, ref scroll, ref scrollTarget);

        if (g.metaRoute != null)
            SharedArt.DrawEngineering(g);
        else
            BGVault.DrawVaultBg(g, default, 1, true, false, false, false, false, false, false, false, false, false, 0.0);
        
        const int width = 80;
        // 480 minus two 80-pixel margins gives a 320-pixel-wide panel.
        const int totalWidth = 480 - width * 2;
        
        var box = g.Push(null, new Rect(width, 12 + (int)scroll + slideIn, totalWidth, 270), onInputPhase: this);
        var position = box.rect.xy;
        var offset = 0;
        int padding2 = 8;
        // The backdrop is drawn at y 0 with a fixed height of 270, so it does not move with the
        // scroll.
        Draw.Rect(position.x - padding2, 0, totalWidth + padding2 * 2, 270, Colors.black.fadeAlpha(0.9));
        
        string victoryString = runSummary.won ? Loc.T("runSummary.victory", "VICTORY") : Loc.T("runSummary.defeat", "DEFEAT");
        Draw.Text(victoryString, position.x + totalWidth / 2, position.y + offset, DB.stapler, Colors.textMain, null, null, null, TAlign.Center);
        offset += 28;
        
        Draw.Text(Loc.T("runSummary.decks", "DECKS"), position.x, position.y + offset, DB.thicket, Colors.textMain);
        // Remembers the DECKS heading row so the stats column on the right starts level with it
        // and advances on its own.
        int yOffset = offset;
        offset += 14;
        
        int index = 0;
        foreach (var deck in runSummary.decks)
        {
            if (!characterCache.TryGetValue(deck, out var character))
                characterCache[deck] = character = new Character
                {
                    type = deck.Key(),
                    deckType = deck
                };

            // Portraits are spaced 40 pixels apart along one row; offset is not advanced here.
            character.Render(g, index * 40, offset, false, true, false, false, false, null, false, false, false, true);
            index++;
        }
        
        
             
        Draw.Text(Loc.T("runSummary.time", "TIME"), position.x + totalWidth / 2, position.y + yOffset, DB.thicket, Colors.textMain, align: TAlign.Left);
        Draw.Text(SecondsToTime(runSummary.duration), position.x + totalWidth, position.y + yOffset, DB.thicket, Colors.textBold, align: TAlign.Right);
        yOffset += 14;
        
        Draw.Text(Loc.T("runSummary.turnsTaken", "Combat turns"), position.x + totalWidth / 2, position.y + yOffset, null, Colors.textMain, align: TAlign.Left);
        Draw.Text(runSummary.combatTurns.ToString(), position.x + totalWidth, position.y + yOffset, null, Colors.textBold, align: TAlign.Right);
        yOffset += 10;
        
        Draw.Text(Loc.T("runSummary.hullDamageTaken", "Hull damage taken"), position.x + totalWidth / 2, position.y + yOffset, null, Colors.textMain, align: TAlign.Left);
        Draw.Text(runSummary.hullDamageTaken.ToString(), position.x + totalWidth, position.y + yOffset, null, Colors.textBold, align: TAlign.Right);
        yOffset += 10;
        
        Draw.Text(Loc.T("runSummary.seed", "Seed"), position.x + totalWidth / 2, position.y + yOffset, null, Colors.textMain);
        Draw.Text(runSummary.seed.ToString(), position.x + totalWidth, position.y + yOffset, null, Colors.textBold, align: TAlign.Right);
        yOffset += 10;
        
        Draw.Text(Loc.T("runSummary.ship", "Ship"), position.x + totalWidth / 2, position.y + yOffset, null, Colors.textMain);
        Draw.Text(Ship.GetName(runSummary.ship), position.x + totalWidth, position.y + yOffset, null, Colors.textBold, align: TAlign.Right);
        yOffset += 10;

        Draw.Text(Loc.T("runSummary.difficulty", "Difficulty"), position.x + totalWidth / 2, position.y + yOffset, null, Colors.textMain);
        // ElementAtOrDefault gives null for an out-of-range stored index, so an unknown difficulty
        // shows as the first entry.
        var difficulty = NewRunOptions.difficulties.ElementAtOrDefault(runSummary.difficulty) ?? NewRunOptions.difficulties[0];
        var difficultyLoc = Loc.T(difficulty.locKey);
        Draw.Text(difficultyLoc, position.x + totalWidth, position.y + yOffset, null, difficulty.color, align: TAlign.Right);
        
        // Moves past the portrait row; the stats column used yOffset, so offset has not changed
        // since the portraits were drawn.
        offset += 45;
        Draw.Text(Loc.T("runSummary.artifacts", "ARTIFACTS"), position.x, position.y + offset, DB.thicket, Colors.textMain);
        offset += 14;
        var artifactIndex = 0;
        // 320 / 16 = 20 icons per row; the 21st artifact (index 20) wraps to column 0 and moves
        // down 16 pixels.
        var maxArtifactsPerRow = totalWidth / 16;
        foreach (var artifactType in runSummary.artifacts)
        {
            // When the name is neither cached nor in DB.artifacts, artifact stays null and is
            // skipped below.
            if (!artifactCache.TryGetValue(artifactType, out Artifact? artifact) && DB.artifacts.TryGetValue(artifactType, out Type? type))
                artifact = artifactCache[artifactType] = (Artifact)Activator.CreateInstance(type)!;

            if (artifact is null)
                continue;

            var index2 = artifactIndex % maxArtifactsPerRow;
            if (artifactIndex > 0 && artifactIndex % maxArtifactsPerRow == 0)
                offset += 16;
            
            artifact.Render(g, new Vec(index2 * 16, offset), false, false, false);
            artifactIndex++;
        }
        
        offset += 23;
        
        Draw.Text(Loc.T("runSummary.cards", "CARDS"), position.x, position.y + offset, DB.thicket, Colors.textMain);
        offset += 14;
        
        var cards = new List<Card>();
        foreach (var cardSummary in runSummary.cards)
        { 
            // Same lazy creation as for artifacts; unknown card types are skipped.
            if (!cardCache.TryGetValue(cardSummary.type, out Card? card) && DB.cards.TryGetValue(cardSummary.type, out Type? cardType))
                card = cardCache[cardSummary.type] = (Card)Activator.CreateInstance(cardType)!;

            if (card is null)
                continue;

            // The upgrade is set on the shared cached instance and then deep-copied, so the same
            // card type can appear with different upgrades in the list.
            card.upgrade = cardSummary.upgrade;
            cards.Add(Mutil.DeepCopy(card));
        }
        // OrderBy is a stable sort, so the second sort by deck keeps cards alphabetical within
        // each deck.
        cards = cards.OrderBy(c => c.GetLocName()).ToList();
        cards = cards.OrderBy(c => c.GetMeta().deck).ToList();
        
        
        var index3 = 0;
        foreach (var card in cards)
        {
            // Three columns, each 320 / 3 = 106 pixels wide; every third card starts a new row 10
            // pixels lower.
            var x = index3 % 3;
            if (index3 > 0 && index3 % 3 == 0)
                offset += 10;

            var name = card.GetFullDisplayName();
            Draw.Text(name, position.x + x * (totalWidth / 3), position.y + offset, null, DB.decks[card.GetMeta().deck].color);
            index3++;
        }
        
        // The final offset is measured from the box top and serves as the content height for the
        // next frame's scroll clamp.
        maxY = offset;
        
        g.Pop();
        
        // Continue shows when this is the active state route, and Back shows when the summary is
        // opened over another route.
        if (g.state.route == this)
            SharedArt.ButtonText(g, new Vec(413, 228), UK.runSummary_continue, Loc.T("uiShared.btnContinue"), onMouseDown: this);
        else
            SharedArt.ButtonText(g, new Vec(413, 228), UK.runSummary_back, Loc.T("uiShared.btnBack"), null, null, false,  this, null, null, null, null, true, false, false, false, Btn.B);
    }
    
    public void OnMouseDown(G g, Box b)
    {
        // Continue shows while this is the state's route, Back while it is opened over another
        // one; closing goes on to the progress screen or back to the opener.
        if (b.key == UK.runSummary_continue || b.key == UK.runSummary_back)
        {
            Audio.Play(FSPRO.Event.Click);
            LeaveScreen(g);
        }
    }

    public void LeaveScreen(G g)
    {
        g.CloseRoute(this);
    }

    public override MusicState? GetMusic(G g)
    {
        return Music.@void;
    }
    
    public void OnInputPhase(G g, Box b)
    {
        // Runs as the pushed box's input phase; unlike the button, these keys leave without
        // playing the click sound.
        if (Input.GetGpDown(Btn.B) || Input.GetKeyDown(Keys.Escape))
        {
            LeaveScreen(g);
        }
    }
    
    /// <summary>
    /// Formats elapsed time and drops leading zeros and colons: 45 s gives "0:45", 125 s gives
    /// "00:02:05" and then "2:05", and 3725 s gives "1:02:05". Whole days are not shown because
    /// only the Hours, Minutes and Seconds parts are used.
    /// </summary>
    public static string SecondsToTime(double seconds)
    {
        TimeSpan time = TimeSpan.FromSeconds(seconds);

        // Under one minute the result is always "0:" plus two-digit seconds, so the stripping loop
        // never sees an all-zero string.
        if (time.Minutes == 0 && time.Hours == 0)
            return $"0:{time.Seconds:00}";

        string formattedTime = $"{time.Hours:00}:{time.Minutes:00}:{time.Seconds:00}";
        for (int i = 0; i < formattedTime.Length; i++)
            if (formattedTime[i] != ':' && formattedTime[i] != '0')
                return formattedTime.Substring(i);

        return "0";
    }
    
    public static RunSummaryRoute? TryLoadMostRecent(int slot)
    {
        // Any exception from listing or loading is logged and treated as no summary, so callers
        // only have to check for null.
        try
        {
            var recentList = RunSummary.GetListOfRuns(slot);
            // An empty list gives a default name, which is still passed to LoadOrNull; a null
            // result leads to the null return.
            var mostRecentRun = recentList.FirstOrDefault();
            var summary = RunSummary.LoadOrNull(slot, mostRecentRun);
            if (summary != null)
                return new RunSummaryRoute { runSummary = summary };
        }
        catch (Exception ex)
        {
            Log.Line($"Failed to load most recent run summary for slot {slot}: {ex}");
        }

		return null;
    }
}
