/*
 * Shows a log book screen with one row per unlocked character: the character's win and run totals,
 * a marker for every trio that includes them, and a marker for each of their deck's released
 * cards. Render fills the non-serialized caches once from g.state.bigStats.combos and then reuses
 * them on later frames. Scroll state carries over between frames. maxY, measured at the end of one
 * Render, limits scrolling in the next. ClearCached drops the caches so the next frame rebuilds
 * them. The back button, gamepad B or Escape closes the route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FSPRO;
using Microsoft.Xna.Framework.Input;
using Newtonsoft.Json;

namespace CobaltCore;

public partial class LogBook : Route, OnInputPhase, OnMouseDown
{
    public RunSummary runSummary;
    /// <summary>
    /// scroll is the current vertical offset and scrollTarget is where it is easing toward. Gamepad
    /// focus in Render clamps scrollTarget so the focused row stays on screen.
    /// </summary>
    public double scroll;
    public double scrollTarget;
    public double maxY;
    [JsonIgnore]
    public Dictionary<Deck, Dictionary<string, (Deck, Deck, Deck)>> possibleCombos = new();

    public override bool GetShowCockpit()
    {
        return false;
    }

    public override bool CanBeDeadHere()
    {
        return true;
    }

    public void ClearCached()
    {
        // perCharStats and byCharCombo must be set to null, not emptied, because Render rebuilds
        // them only on a null check. The other two caches rebuild per character when a key is
        // missing.
        perCharStats = null;
        byCharCombo = null;
        possibleCombos.Clear();
        possibleCards.Clear();
    }

    [JsonIgnore]
    public Dictionary<Deck, ComboStats> perCharStats = null;
    [JsonIgnore]
    public Dictionary<string, bool> byCharCombo = null;
    [JsonIgnore]
    public Dictionary<Deck, List<KeyValuePair<string, CardMeta>>> possibleCards = new();
    
    public override void Render(G g)
    {
        // The scroll range comes from the previous frame's maxY less 240. On the first frame maxY
        // is still 0.
        ScrollUtils.ReadScrollInputAndUpdate(g.dt, (int)maxY - 240, ref scroll, ref scrollTarget);
        SharedArt.DrawEngineering(g);
        int margin = 90;
        // With margin 90 on each side, the content box is 480 - 180 = 300 wide.
        int width = 480 - margin * 2;
        // Child rectangles pushed below are relative to this box, which shifts with scroll. vec is
        // its screen origin and is used for the text drawn directly.
        Vec vec = g.Push(null, new Rect(margin, 12 + (int)scroll, width, 270), onInputPhase: this).rect.xy;
        if (this.perCharStats == null)
        {
            this.perCharStats = new Dictionary<Deck, ComboStats>();
            foreach (KeyValuePair<string, ComboStats> kvp in g.state.bigStats.combos)
            {
                if (BigStats.ParseComboKey(kvp.Key) is BigStats.ComboKey key)
                {
                    // Each combo's counts are added to every deck in it. A combo of three decks
                    // with 2 runs and 1 win adds 2 runs and 1 win to each of the three.
                    for (int i = 0; i < key.decks.Length; i++)
                    {
                        if (!this.perCharStats.ContainsKey(key.decks[i]))
                            this.perCharStats[key.decks[i]] = new ComboStats();
                        this.perCharStats[key.decks[i]].runs += kvp.Value.runs;
                        this.perCharStats[key.decks[i]].wins += kvp.Value.wins;
                    }
                }
            }
        }
        if (this.byCharCombo == null)
        {
            this.byCharCombo = new Dictionary<string, bool>();
            foreach (KeyValuePair<string, ComboStats> kvp in g.state.bigStats.combos)
            {
                if (BigStats.ParseComboKey(kvp.Key) is BigStats.ComboKey key2)
                {
                    // Only three-character combos with at least one win are recorded. A lit combo
                    // marker therefore means that trio has won at least once.
                    if (key2.decks.Length == 3 && kvp.Value.wins > 0)
                    {
                        string byChar = string.Join(",",key2.decks.ToArray());
                        if (!this.byCharCombo.ContainsKey(byChar))
                            this.byCharCombo[byChar] = true;
                    }
                }

            }
        }
        int y = 0;
        var chars = g.state.storyVars.GetUnlockedChars();
        foreach (Deck c in chars)
        {
            // A character with no recorded combo gets zero totals, so the text below can index
            // perCharStats without a missing key.
            if (!this.perCharStats.ContainsKey(c))
                this.perCharStats[c] = new ComboStats();
            if (Input.currentGpKey is not null and var v && v == new UIKey(UK.char_mini, (int)c, c.Key()))
                scrollTarget = Math.Clamp(scrollTarget, -y + 20, -y + 160);
            new Character
            {
                deckType = c,
                type = c.Key()
            }.Render(g, 0, y, false, true, false, false, false, null, false, false, false, true, null, null, null, null, null, true, null, true, false, 0, -0.4);
            Draw.Text(Character.GetDisplayName(c.Key(), g.state), vec.x + 38, vec.y + y + 5, DB.pinch, Colors.textBold);
            Draw.Text($"{this.perCharStats[c].wins} {Loc.T("logBook.charWins", "Wins")}", vec.x + 38, vec.y + y + 14, null, Colors.textMain);
            Draw.Text($"{this.perCharStats[c].runs} {Loc.T("logBook.charRuns", "Runs")}", vec.x + 38, vec.y + y + 23, null, Colors.textFaint);
            var comboHere = c;
            if (!possibleCombos.ContainsKey(comboHere))
            {
                var possible = new Dictionary<string, (Deck, Deck, Deck)>();
                possibleCombos[comboHere] = possible;
                // The list is built from every ordered pair of other unlocked members. With 5
                // members that is 4*3=12 pairs. Orderings that give the same key are kept only
                // once, as the first (this, second, third) triple.
                foreach (Deck secondDeck in chars)
                {
                    if (secondDeck == comboHere)
                        continue;
                    foreach (Deck thirdDeck in chars)
                    {
                        if (thirdDeck == comboHere || thirdDeck == secondDeck)
                            continue;
                        var key = BigStats.MakeComboKeyJustChars(new List<string>() { comboHere.Key(), secondDeck.Key(), thirdDeck.Key() });
                        if (!possible.ContainsKey(key))
                            possible.Add(key, (comboHere, secondDeck, thirdDeck));
                    }
                }
            }
            // Combo markers start 83 right of the box and advance 9 each.
            int x = 0;
            foreach (KeyValuePair<string, (Deck, Deck, Deck)> comboItem in possibleCombos[comboHere])
            {
                bool hasIt = this.byCharCombo.ContainsKey(comboItem.Key);
                // The trio's key is prefixed with this row's character, so the same trio shown in
                // each member's row gets a distinct UI key.
                string logCombo = DB.Join(comboHere.Key(), comboItem.Key);
                var rec = g.Push(new UIKey(UK.logbook_combo, 0, logCombo), new Rect(83 + x, y + 3, 8, 17));
                Vec v2 = rec.rect.xy;
                if (Input.currentGpKey is not null and var v1 && v1 == new UIKey(UK.logbook_combo, 0, logCombo))
                    scrollTarget = Math.Clamp(scrollTarget, -y + 20, -y + 160);
                // Three bars stacked 5 apart, one in each member's deck color. Combos never won
                // are drawn at 0.35 gain.
                Draw.Sprite(Spr.miscUI_combo_bar, v2.x, v2.y + 1, false, false, 0.0, null, null, null, null, new Color?(DB.decks[comboItem.Value.Item1].color.gain(hasIt ? 1 : 0.35)));
                Draw.Sprite(Spr.miscUI_combo_bar, v2.x, v2.y + 6, false, false, 0.0, null, null, null, null, new Color?(DB.decks[comboItem.Value.Item2].color.gain(hasIt ? 1 : 0.35)));
                Draw.Sprite(Spr.miscUI_combo_bar, v2.x, v2.y + 11, false, false, 0.0, null, null, null, null, new Color?(DB.decks[comboItem.Value.Item3].color.gain(hasIt ? 1 : 0.35)));
                if (rec.IsHover())
                {
                    g.tooltips.Add(v2 + new Vec(10, 10), new TTText() {
                        text = $"{Character.GetDisplayName(comboItem.Value.Item1, g.state)}, {Character.GetDisplayName(comboItem.Value.Item2, g.state)}, and {Character.GetDisplayName(comboItem.Value.Item3, g.state)}"
                    });
                }
                g.Pop();
                x += 9;
            }
            int xCount = 0;
            if (!possibleCards.ContainsKey(comboHere))
            {
                // Cached per character: every card meta of this deck that is not flagged
                // unreleased.
                possibleCards[comboHere] = (from meta in DB.cardMetas where meta.Value.deck == comboHere && !meta.Value.unreleased select meta).ToList();
            }
            foreach (var cardSpot in possibleCards[comboHere])
            {
                // Cards not in storyVars.cardsOwned are dimmed, and their tooltip shows "???"
                // instead of the name.
                bool hasIt = g.state.storyVars.cardsOwned.Contains(cardSpot.Key);
                var card = DB.cards[cardSpot.Key];
                var logCard = new UIKey(UK.logbook_card, 0, DB.Join(comboHere.Key(), cardSpot.Key));
                var rec = g.Push(logCard, new Rect((83 + xCount), y + 21, 6, 8));
                if (Input.currentGpKey is not null and var v3 && v3 == logCard)
                    scrollTarget = Math.Clamp(scrollTarget, -y + 20, -y + 160);
                Draw.Sprite(Spr.miscUI_log_card, rec.rect.xy.x, rec.rect.xy.y, false, false, 0.0,null,null,null,null, DB.decks[comboHere].color.gain(hasIt ? 1 : 0.35));
                if (rec.IsHover())
                {
                    // The card is instantiated only while hovered, and only to get its display
                    // name.
                    var cardInstance = (Card)Activator.CreateInstance(card);
                    g.tooltips.Add(rec.rect.xy + new Vec(10, 10), new TTText
                    {
                        text = hasIt ? cardInstance.GetFullDisplayName() : "???"
                    });
                }
                g.Pop();
                // Card markers sit 21 below the row top, beneath the combo bars, 7 apart.
                xCount += 7;
               
            }
            // Each character row is 35 tall, so maxY ends as 35 times the number of unlocked
            // characters.
            y += 35;
        }
        
        maxY = y;
        g.Pop();
        // Drawn after popping the content box, so the back button does not scroll. It is bound to
        // gamepad B.
        SharedArt.ButtonText(g, new Vec(413.0, 228), UK.logbook_back, Loc.T("uiShared.btnBack"), null, null, false, this, null, null, null, null, false, false, false, false, new Btn?(Btn.B), new UIKey?(), null, null, 0, 50, 0.0, 1.0);
    }

    public void OnMouseDown(G g, Box b)
    {
        // Only the back button has this handler; the character, combo and card markers are
        // pushed for their tooltips alone. LeaveScreen plays the click.
        if (b.key == UK.logbook_back)
            LeaveScreen(g);
    }

    private void LeaveScreen(G g)
    {
        // Every way of leaving the screen goes through here, so the click sound plays once before
        // the route closes.
        Audio.Play(Event.Click);
        g.CloseRoute(this);
    }

    public override MusicState? GetMusic(G g)
    {
        return Music.@void;
    }

    public void OnInputPhase(G g, Box b)
    {
        // This runs through the content box, which was pushed with this route as its input-phase
        // handler. B or Escape closes the screen from anywhere on it.
        if (Input.GetGpDown(Btn.B) || Input.GetKeyDown(Keys.Escape))
            LeaveScreen(g);
    }
}
