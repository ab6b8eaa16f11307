/*
 * Shows the end screen of the demo. Render draws a fixed promotional layout and cycles a
 * character, three example cards and a starter ship over time. Once the route is a couple of
 * seconds old it adds buttons. OnMouseDown sends their clicks to link opening or to Leave, which
 * starts a new run in a way that depends on the demo mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torberel.text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

public class DemoEnding : Route, OnMouseDown
{
    /// <summary>
    /// Decks left out of the example card carousel.
    /// </summary>
    private static List<Deck> bannedDecks = new List<Deck>
    {
        Deck.colorless,
        Deck.sasha,
        Deck.trash
    };

    /// <summary>
    /// Built once per instance: released cards that are not unreleased and not from a banned deck,
    /// each deep-copied with drawAnim set to 1.0, then shuffled with a freshly seeded Rand so each
    /// visit shows a different order.
    /// </summary>
    private List<Card> exampleCards = DB.releasedCards.Where((Card c) => !c.GetMeta().unreleased && !bannedDecks.Contains(c.GetMeta().deck)).ToList().Select(delegate(Card c)
    {
        Card card = c.DeepCopy();
        card.drawAnim = 1.0;
        return card;
    }).ToList().Shuffle(new Rand((uint)Mutil.NextRandInt()))
        .ToList();

    /// <summary>
    /// One Character for each deck in NewRunOptions.allChars except colorless and shard, with type
    /// taken from deck.Key().
    /// </summary>
    private List<Character> allChars = (from deck in NewRunOptions.allChars.Except(new Deck[2]
        {
            Deck.colorless,
            Deck.shard
        })
        select new Character
        {
            deckType = deck,
            type = deck.Key()
        }).ToList();

    private List<StarterShip> allShips = StarterShip.ships.Values.ToList();

    /// <summary>
    /// Grows by g.dt on every Render call. It drives the fade-in, when the buttons appear and the
    /// carousel timing.
    /// </summary>
    private double age;

    /// <summary>
    /// Buttons are drawn only once age passes this.
    /// </summary>
    private const double ADVANCE_DELAY = 2.0;

    /// <summary>
    /// The corner menu and cockpit are hidden on this screen, and being dead is allowed here.
    /// </summary>
    public override bool GetShowCornerMenu()
    {
        return false;
    }

    public override bool GetShowCockpit()
    {
        return false;
    }

    public override bool CanBeDeadHere()
    {
        return true;
    }

    public override void Render(G g)
    {
        age += g.dt;
        Draw.Fill(Colors.black);
        Vec vec = new Vec(g.state.time * -12.0);
        BGComponents.NormalStars(g, g.state.time, vec);
        BGComponents.RegularNebula(g, vec, new Color(0.0, 0.5, 1.0).gain(0.15));
        Glow.Draw(new Vec(550.0, 270.0), 1000.0, new Color(1.0, 0.0, 1.0).gain(0.3));
        Draw.Sprite(Spr.miscUI_demo_ending_zones, 105.0);
        Draw.Text(Loc.T("zone.zone_first"), 138.0, 8.0, null, null, null, null, null, null, dontDraw: false, null, Colors.black);
        Draw.Text(Loc.T("zone.zone_lawless"), 238.0, 8.0, null, null, null, null, null, null, dontDraw: false, null, Colors.black);
        Draw.Text(Loc.T("zone.zone_three"), 338.0, 8.0, null, null, null, null, null, null, dontDraw: false, null, Colors.black);
        Draw.Sprite(Spr.hero_logo_with_post, 140.0, 75.0, flipX: false, flipY: false, 0.0, null, new Vec(0.0, 0.5));
        Draw.Sprite(Spr.hero_bitly_qr_small, 440.0, 65.0, flipX: false, flipY: false, 0.0, null, new Vec(0.5, 0.5), new Vec(2.0, 2.0));
        Draw.Text(Loc.T("demoEnding.wishlistUs", "<c=81b5ff>Coming</c> <c=boldPink>November 8th 2023!</c>\nWishlist us on Steam!"), 468.0, 100.0, DB.pinch, Colors.textBold, null, null, null, TAlign.Right, dontDraw: false, null, Colors.black);
        Draw.Text(Loc.T("demoEnding.thanksForPlaying", "Thanks for playing!"), 140.0, 130.0, DB.thicket, Colors.boldPink, null, null, null, null, dontDraw: false, null, Colors.black);
        Draw.Text(Loc.T("demoEnding.moreInfo", "<c=white>This is a small slice of the final game, which has:</c>\n- <c=keyword>200</c>+ cards, with 2 unique upgrades per card\n- <c=keyword>80</c>+ artifacts\n- <c=keyword>8</c> playable characters\n- <c=keyword>3</c> full length sectors\n- <c=keyword>5</c> playable ships\n- More!"), 140.0, 150.0, DB.pinch, Colors.textMain, null, null, null, null, dontDraw: false, null, Colors.black);
        // Buttons are drawn only after the delay, so they cannot be clicked before they appear.
        // Passing this as the handler routes their clicks to OnMouseDown.
        if (age > ADVANCE_DELAY)
        {
            if (FeatureFlags.Demo == DemoMode.NextFest)
            {
                // The glow behind the loop button pulses between gains of 0.4 and 0.6 as
                // sin(age*5) swings.
                Glow.Draw(new Vec(320.0, 238.0), new Vec(120.0, 70.0), Colors.buttonNewRunShiny.gain(0.5 + Math.Sin(age * 5.0) * 0.1));
                SharedArt.ButtonText(g, new Vec(130.0, 225.0), UK.menu_steamstore, Loc.T("mainMenu.steamstore", "WISHLIST!"), null, null, false, this, null, null, null, null, false, false, false, false, null, null, null, null, 0, 50.0, 0.0, 1.0);
                SharedArt.ButtonText(g, new Vec(210.0, 225.0), UK.menu_discord, Loc.T("mainMenu.discord"), null, null, false, this, null, null, null, null, false, false, false, false, null, null, null, null, 0, 50.0, 0.0, 1.0);
                SharedArt.ButtonText(g, new Vec(290.0, 225.0), UK.demoEnding_continue, Loc.T("demoEnding.loopAgain", "LOOP\nAGAIN!"), Colors.buttonNewRunShiny, Colors.buttonNewRunShiny, false, this, null, null, null, null, true, false, false, false, null, null, null, null, 0, 100.0, 0.0, 1.0);
            }
            else
            {
                SharedArt.ButtonText(g, new Vec(250.0, 225.0), UK.demoEnding_continue, Loc.T("demoEnding.reset", "RESTART\nDEMO"), null, null, false, this, null, null, null, null, true, false, false, false, null, null, null, null, 0, 50.0, 0.0, 1.0);
            }
        }
        Draw.Sprite(Spr.hero_hero_demo_overlay, 480.0, 270.0, flipX: true, flipY: false, 0.0, null, new Vec(1.0, 1.0));
        // The three carousels change at staggered times. At age 4, num is 3, so the character
        // index is 3, the card base index is floor(2.667)=2 and the ship index is floor(2.334)=2.
        // The character changes at whole num, the cards at num+0.333 and the ship at num+0.666.
        double num = age * 0.75;
        allChars.GetModulo((int)Math.Floor(num)).Render(g, 19, 20);
        int num2 = (int)Math.Floor(num - 0.333);
        // The three cards sit at consecutive indexes, each offset by 10 pixels, so they look like
        // a stack.
        exampleCards.GetModulo(num2).Render(g, new Vec(20.0, 90.0), DB.fakeState, false, true);
        exampleCards.GetModulo(num2 + 1).Render(g, new Vec(30.0, 100.0), DB.fakeState, false, true);
        exampleCards.GetModulo(num2 + 2).Render(g, new Vec(40.0, 110.0), DB.fakeState, false, true);
        Ship starterShip = allShips.GetModulo((int)Math.Floor(num - 0.666)).ship;
        // Moves the ship left by 8 pixels per part so longer ships still fit. With 5 parts, x is
        // 20.
        starterShip.DrawShip(g, new Vec(60 - starterShip.parts.Count * 8, 225.0));
        // Drawn last, this black fill covers everything above. Its alpha is remapped from age
        // between 1 and 3, which fades the screen in.
        Draw.Fill(new Color(0.0, 0.0, 0.0, Mutil.RemapClamped(1.0, 3.0, 1.0, 0.0, age)));
    }

    /// <summary>
    /// Each key is checked on its own, so a box matches at most one of the three branches.
    /// </summary>
    public void OnMouseDown(G g, Box b)
    {
        if (b.key == UK.demoEnding_continue)
        {
            Audio.Play(FSPRO.Event.Click);
            Leave(g);
        }
        if (b.key == UK.menu_discord)
        {
            Audio.Play(FSPRO.Event.Click);
            MainMenu.TryOpenWebsiteLink(FeatureFlags.DiscordUrl);
        }
        if (b.key == UK.menu_steamstore)
        {
            Audio.Play(FSPRO.Event.Click);
            MainMenu.TryOpenWebsiteLink(FeatureFlags.SteamStoreUrl);
        }
    }

    /// <summary>
    /// In NextFest mode the player goes to the new-run options. Otherwise the whole state is
    /// replaced by a new game in the current save slot that starts on MapDemo, and metaRoute is
    /// cleared.
    /// </summary>
    public void Leave(G g)
    {
        if (FeatureFlags.Demo == DemoMode.NextFest)
        {
            g.state.ChangeRoute(() => new NewRunOptions());
            return;
        }

        g.state = State.NewGame(g.settings.saveSlot, null, new MapDemo());
        g.metaRoute = null;
    }
}
