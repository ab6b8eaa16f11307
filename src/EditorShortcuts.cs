/*
 * Per-frame debug hotkey handler that reads keyboard and gamepad input and acts on the G it is
 * given. Its actions cover time scaling, the test runner toggle, save, load and reset, dialogue
 * stepping, combat tweaks, mute toggles, and locale and font switching. ReloadDb empties the
 * sprite, font and locale caches, then reinitialises the database for the current locale. F5 calls
 * it before replaying the current dialogue line.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;

public static class EditorShortcuts
{
    public static void DebugKeys(G g)
    {
        // G multiplies dt by 10 while held and F by 0.1. Holding both gives roughly 1.0, since 10
        // × 0.1 ≈ 1.
        if (Input.GetKeyHeld(Keys.G))
        {
            g.dt *= 10;
        }
        if (Input.GetKeyHeld(Keys.F))
        {
            g.dt *= 0.10;
        }
        // All four shoulder buttons must be held while A is newly pressed this frame. Holding A
        // alone does not retrigger.
        if (Input.GetGpHeld(Btn.BumperL) && Input.GetGpHeld(Btn.TriggerL) && Input.GetGpHeld(Btn.BumperR) && Input.GetGpHeld(Btn.TriggerR) && Input.GetGpDown(Btn.A))
        {
            g.ToggleTestRunner();
        }
        if (Input.GetKeyDown(Keys.OemTilde) && g.e != null)
        {
            g.e.isActive = !g.e.isActive;
        }
        // The modifiers are checked in order alt, shift, ctrl, so alt wins when several are held.
        // Alt wipes save slots 0 to 2 and returns to the menu, shift repopulates the run, ctrl
        // zeroes hull and opens new-run options, and plain U starts a new game past the intro.
        if (Input.GetKeyDown(Keys.U))
        {
            if (Input.alt)
            {
                g.state = null;
                State.Delete(0);
                State.Delete(1);
                State.Delete(2);
                g.metaRoute = new MainMenu
                {
                    subRoute = new Splash()
                };
            }
            else if (Input.shift)
            {   
                // The ship is picked with a Rand seeded from Mutil.NextRandInt, so each press can
                // differ. The crew is the first three entries of a shuffled allChars.
                g.state.PopulateRun(StarterShip.ships.Values.ToList().Random(new Rand((uint)Mutil.NextRandInt())), null, Extensions.Shuffle(NewRunOptions.allChars).Take(3).ToHashSet(), false);
            }
            else if (Input.ctrl)
            {
                g.state.ship.hull = 0;
                g.state.ChangeRoute((() => new NewRunOptions()));
            }
            else
            {
                g.state = Cheat.NewGameSkipIntro(g);
            }
        }
        if (Input.GetKeyDown(Keys.I))
        {
            PFX.ClearAll();
            // Particle effects are cleared before the state is replaced from the save slot.
            g.state = State.LoadOrNew(g.settings.saveSlot);
        }
        if (Input.GetKeyDown(Keys.O))
        {
            g.state?.Save();
        }
        if (Input.GetKeyDown(Keys.F5))
        {
            ReloadDb();
            Dialogue dialogue = g.state?.GetDialogue();
            if (dialogue != null)
            {
                // Backs idx up one, never below zero, before Advance. The [ key uses the same
                // step-back pattern with two.
                if (dialogue.ctx.idx > 0)
                {
                    dialogue.ctx.idx--;
                }
                dialogue.Advance(g, autoplay: false);
            }
        }
        if (Input.GetKeyDown(Keys.F7))
        {
            g.settings.mute = !g.settings.mute;
            g.settings.Save();
        }
        if (Input.GetKeyDown(Keys.F8))
        {
            g.settings.muteMusic = !g.settings.muteMusic;
            g.settings.Save();
        }
        if (Input.GetKeyDown(Keys.OemOpenBrackets))
        {
            // Requires idx > 1 so that idx - 2 stays non-negative.
            if (g.state?.GetDialogue() is {} dialogue && dialogue.ctx.idx > 1)
            {
                dialogue.ctx.idx -= 2;
                dialogue.Advance(g, autoplay: false);
            }
        }
        if (Input.GetKeyDown(Keys.OemCloseBrackets))
        {
            g.state?.GetDialogue()?.Advance(g, autoplay: false);
        }
        if (Input.GetKeyDown(Keys.C))
        {
            if (g.state?.route is Combat combat)
            {
                combat.DrawCards(g.state, 1);
            }
        }
        if (Input.GetKeyDown(Keys.N))
        {
            if (g.state?.route is Combat combat2)
            {
                // QueueImmediate is used here, so the +1 energy is not placed behind the regular
                // Queue.
                combat2.QueueImmediate(new AEnergy
                {
                    changeAmount = 1
                });
            }
        }
        if (Input.GetKeyDown(Keys.H) && g.state != null)
        {
            if (Input.shift)
            {
                // Shift+H lowers hull by one through direct assignment. Plain H goes through
                // Heal(1).
                g.state.ship.hull--;
            }
            else
            {
                g.state.ship.Heal(1);
            }
        }
        if (Input.GetKeyDown(Keys.PageDown))
        {
            SettingsRoute.OnAdvanceLocale(g, 1);
        }
        if (Input.GetKeyDown(Keys.PageUp))
        {
            SettingsRoute.OnAdvanceLocale(g, -1);
        }
        if (Input.GetKeyDown(Keys.End))
        {
            // Re-dispatches the current locale with highResFont flipped, so End toggles the font
            // mode.
            g.Dispatch(new GChangeLocale
            {
                locale = g.settings.locale,
                highResFont = !g.settings.highResFont
            });
        }
    }
    
    public static void ReloadDb()
    {
        // Caches are emptied first so that the following SetLocale and InitSync rebuild from fresh
        // data.
        SpriteLoader.missingTextures.Clear();
        SpriteLoader.missingTexturesWarn.Clear();
        SpriteLoader.textures.Clear();
        SpriteLoader.texturesOutlined.Clear();
        Draw.pixelFontCache.Clear();
        // Setting this to null discards the cached locale list.
        LocaleDetect._availableLocales = null;
        DB.SetLocale(DB.currentLocale.locale,DB.currentLocale.isHighRes);
        DB.InitSync();
    }
}
