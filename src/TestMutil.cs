/*
 * Drives the game automatically for testing, and defines UIKey, the value that identifies UI
 * boxes. AutoPlay is called with the current frame's boxes. It bends the state to keep a run alive
 * and moving, times a deep copy of the state now and then, and gathers clickable candidates for
 * the current route. It returns one of them at random and also sets g.mouseDownKey. Update speeds
 * up game time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class TestRunner {
    private int serializeTimer;
    private const int SERIALIZE_TEST_INTERVAL_FRAMES = 60;

    private List<Box> clickedThings = new List<Box>();
    /// <summary>
    /// Seeded from Mutil.NextRandInt, so each runner picks a different sequence of clicks.
    /// </summary>
    private Rand rng = new Rand((uint)Mutil.NextRandInt());
    private int hurtEnemyTimer;

    public Box AutoPlay(G g, List<Box> root) {
        clickedThings.Clear();

        if(g.state == null) return null;

        // Nothing is clicked while there is no run state or while a meta route is shown.
        if(g.metaRoute != null) return null;

        // Hull is pinned to 10 each frame and refilled below unless it has reached 0, so the ship
        // dies only if one frame's damage takes all 10.
        g.state.ship.hullMax = g.state.ship.hull = 10;
        State state = g.state;

        if(state.route is Combat c) {
            if(state.routeOverride == null && c.routeOverride == null) {
                // In combat without overrides, the timer passes 4 on every fifth call. That deals
                // 1 damage to the enemy at a random part column: its x plus a random index below
                // its part count.
                hurtEnemyTimer++;
                if(hurtEnemyTimer > 4) {
                    hurtEnemyTimer = 0;
                    c.otherShip.NormalDamage(state, c, 1, c.otherShip.x + Mutil.NextRandInt() % c.otherShip.parts.Count, false, false);
                }
            }
        }

        // Grants run on any frame without a NanofiberHull artifact. After GiveAllCards, a 40-card
        // deck gets 40/2/2 = 10 colourless cannons.
        if(!g.state.artifacts.Any(a => a is NanofiberHull)) {
            Cheat.GiveAllArtifacts(g.state);
            Cheat.GiveAllCards(g.state);
            int halfDeck = g.state.deck.Count / 2;
            for(int i = 0; i < halfDeck / 2; i ++) {
                g.state.SendCardToDeck(new CannonColorless(), false, false);
            }
        }

        serializeTimer++;
        // The counter must exceed 60, so the copy runs every 61st call. Its result is discarded
        // and only the time is logged.
        if(serializeTimer > SERIALIZE_TEST_INTERVAL_FRAMES) {
            serializeTimer = 0;
            var start = Mutil.NowMs();
            Mutil.DeepCopy(g.state);
            var took = Mutil.NowMs() - start;
            Log.Line($"serialize test took {took}ms");
        }

        if(state.ship.hull > 0) {
            state.ship.hull = state.ship.hullMax;
        }
        // click special buttons
        if(g.state?.route is Combat cb && cb.routeOverride == null && g.state?.storyVars?.cardsPlayedThisTurn < 10) {
            BigClick(b => b.key?.k == UK.combat_endTurn);
        }
        if(RouteIs<CardReward>()) {
            BigClick(b => b.key?.k == UK.cardReward_skip);
        }
        if(RouteIs<CardUpgrade>()) {
            BigClick(b => b.key?.k == UK.cardRemove_yes);
        }
        if(RouteIs<ArtifactReward>()) {
            BigClick(b => b.key?.k == UK.artifactReward_skip);
        }
        if(RouteIs<CardBrowse>()) {
            BigClick(b => b.key?.k == UK.cardBrowse_card);
            BigClick(b => b.key?.k == UK.showCard_choose);
        }
        if(state.route is NewRunOptions) {
            BigClick(b => b.key?.k == UK.newRun_char);
            BigClick(b => b.key?.k == UK.newRun_deck);
        }
        if(state.route is MapRoute) {
            BigClick(b => b.key?.k == UK.ship);
        }
        if(state.route is Vault) {
            if(!g.uiStack.Any(b => b.key == UK.vaultCodebreaker)) {
                // Without the codebreaker open, one of vault buttons 1 or 3 is chosen. The == used
                // here also compares the string part.
                BigClick(b => b.key == new UIKey(UK.vaultButton, 1) || b.key == new UIKey(UK.vaultButton, 3));
            }
        }

        // click confirm buttons
        ForEachBoxThatWantsClicks(b => b.key?.k == UK.combat_endTurn
                                    || b.key?.k == UK.artifactReward_skip
                                    || b.key?.k == UK.cardReward_skip
                                    || b.key?.k == UK.cardRemove_yes
                                    || b.key?.k == UK.runSummary_back
                                    || b.key?.k == UK.postRunRewards_continue
                                    || b.key?.k == UK.runSummary_continue
                                    || b.key?.k == UK.shipUpgrades_continue
                                    || b.key?.k == UK.showCard_continue
                                    || b.key?.k == UK.vault_continue
                                    || b.key?.k == UK.eyeball);

        // In dialogue, every choice is a candidate, as well as the go button.
        if(state.GetDialogue() is not null) {
            ForEachBoxThatWantsClicks((b) => b.key?.k == UK.dialogueChoice);
            BigClick(b => b.key?.k == UK.txt_dialogue_go);
        }

        // With no candidates, null is returned. Otherwise one is chosen at random, and it need not
        // be the box left in g.mouseDownKey.
        if(clickedThings.Count <= 0) return null;

        return clickedThings.Random(rng);

        // Adds every match, so g.mouseDownKey ends on the last one.
        void ForEachBoxThatWantsClicks(Func<Box, bool> condition) {
            // loop through all boxes and try clicking some interesting ones
            foreach(Box b in root) {
                if(condition(b) && b.onMouseDown is not null && !b.noInput) {
                    g.mouseDownKey = b.key;
                    clickedThings.Add(b);
                }
            }
        }

        // Adds at most one match, chosen at random among clickable, input-enabled boxes.
        void BigClick(Func<Box, bool> test) {
            var matches = new List<Box>();
            foreach(Box b in root) {
                if(b.onMouseDown is not null && test(b) && !b.noInput) {
                    matches.Add(b);
                }
            }
            if(matches.Count > 0) {
                var picked = matches.Random(rng);
                g.mouseDownKey = picked.key;
                clickedThings.Add(picked);
            }
        }

        bool RouteIs<T>() where T : Route {
            // A route counts as shown when it is the current route, or the override of the current
            // combat or dialogue.
            return g.state.route is T || (g.state.route is Combat c && c.routeOverride is T) || (g.state.GetDialogue() is Dialogue dialogue && dialogue.routeOverride is T);
        }
    }

    public void Update(G g) {
        g.dt *= 500;
    }
}

public struct UIKey : IEquatable<UIKey> {
    
    public UK k;
    public int v;
    public string str;

    public UIKey(UK k, int v = default, string str = default) {
        this.k = k;
        this.v = v;
        this.str = str;
    }

    public readonly bool IsKey(UK k) {
        return this.k == k;
    }

    public readonly bool IsKey(UK k, int v) {
        return this.k == k && this.v == v;
    }

    /// <summary>
    /// The value and string accessors return null unless the key's kind matches.
    /// </summary>
    public readonly int? ValueFor(UK k) {
        return this.k == k ? v : null;
    }

    public readonly string StringFor(UK k) {
        return this.k == k ? str : null;
    }

    public readonly bool Equals(UIKey o) {
        return k == o.k && v == o.v;
    }
    public override readonly bool Equals(object other) {
        if(other is UIKey o) {
            return k == o.k && v == o.v;
        }
        return false;
    }
    public static bool operator ==(UIKey a, UIKey b) {
        return a.k == b.k && a.v == b.v && a.str == b.str;
    }
    public static bool operator !=(UIKey a, UIKey b) {
        return a.k != b.k || a.v != b.v || a.str != b.str;
    }
    public static bool operator ==(UIKey a, UK k) {
        return a.k == k;
    }
    public static bool operator !=(UIKey a, UK k) {
        return a.k != k;
    }
    /// <summary>
    /// With a nullable key, a null value compares unequal to every kind.
    /// </summary>
    public static bool operator ==(UIKey? a, UK k) {
        return a?.k == k;
    }
    public static bool operator !=(UIKey? a, UK k) {
        return a?.k != k;
    }

    /// <summary>
    /// A bare kind converts to a key with v set to 0 and a null string.
    /// </summary>
    public static implicit operator UIKey(UK k) {
        return new UIKey(k, default, default);
    }

    public override readonly int GetHashCode() {
        return ((((long)k) << 32) | v).GetHashCode() ^ (str?.GetHashCode() ?? 0);
    }

    public override readonly string ToString() {
        return $"{k} {v} {str}";
    }

}
