/*
 * Shows a screen announcing newly unlocked character decks; it is built only when the story state
 * has decks waiting to be announced. Render draws a title, a subtitle, one character frame per
 * queued deck in a row, and a continue button that sends clicks to this route's OnMouseDown.
 * Clicking continue plays a click sound, runs the character-unlock achievement check, then closes
 * the route.
 */
using torberel.text;

namespace CobaltCore;

public partial class UnlockedDeck : Route, OnMouseDown
{
    public override bool GetShowCockpit() => false;

    public override bool CanBeDeadHere() => true;

    /// <summary>
    /// Returns null when nothing is queued, so the caller can skip this screen.
    /// </summary>
    public static UnlockedDeck? MakeIfHasRewards(State s)
        => s.storyVars.unlockedCharsToAnnounce.Count == 0 ? null : new();

    public override void Render(G g)
    {
        SharedArt.DrawCore(g, false);

        Draw.Text(
            Loc.T("newCharacterUnlocked.title", "UNLOCKED!"),
            G.screenSize.x / 2,
            47,
            DB.stapler,
            Colors.textMain,
            null,
            null,
            null,
            torberel.text.TAlign.Center
        );

        Draw.Text(
            Loc.T("newCharacterUnlocked.subTitle", "NEW CHARACTER DECK!"),
            G.screenSize.x / 2,
            67,
            DB.pinch,
            Colors.textMain,
            null,
            null,
            null,
            torberel.text.TAlign.Center
        );

        for (var i = 0; i < g.state.storyVars.unlockedCharsToAnnounce.Count; i++)
        {
            var deck = g.state.storyVars.unlockedCharsToAnnounce[i];

            var charFrame = new Character
            {
                type = deck.Key(),
                deckType = deck
            };
            // Frames are 64 px apart and centred on x = 208; with 3 decks the offset is 1, giving
            // x = 144, 208, 272, and with 2 decks the 2.0 divisor keeps the half step, giving 176
            // and 240.
            charFrame.Render(g, x: (int)(208 + 64 * (i - (g.state.storyVars.unlockedCharsToAnnounce.Count - 1) / 2.0)), y: 104);
        }

        SharedArt.ButtonText(
            g,
            new Vec(210, 193),
            UK.unlockedDeck_continue,
            Loc.T("uiShared.btnContinue"),
            onMouseDown: this
        );
    }

    public override MusicState? GetMusic(G g) => Music.@void;

    public void OnMouseDown(G g, Box b)
    {
        if (b.key == UK.unlockedDeck_continue)
        {
            Audio.Play(FSPRO.Event.Click);
            LeaveScreen(g);
        }
    }

    public void LeaveScreen(G g)
    {
        // The achievement check runs before the route closes.
        Cheevos.CheckCharacterUnlocks(g.state);
        g.CloseRoute(this);
    }
}
