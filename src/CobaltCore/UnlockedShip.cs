/*
 * Shows a screen announcing a newly unlocked starter ship; it is built only when the story state
 * has ships waiting to be announced. Render looks up the first queued ship in StarterShip.ships
 * and draws it inside a pushed UI box sized to its part count. The box shows a glossary tooltip on
 * hover, and the ship's name is drawn below it. The continue button uses the
 * postRunRewards_continue key, and clicking it runs the ship-unlock achievement check and closes
 * the route.
 */
using torberel.text;

namespace CobaltCore;

public partial class UnlockedShip : Route, OnMouseDown
{
    public override bool GetShowCockpit() => false;

    public override bool CanBeDeadHere() => true;

    public static UnlockedShip? MakeIfHasRewards(State s)
        => s.storyVars.unlockedShipsToAnnounce.Count == 0 ? null : new();

    public override void Render(G g)
    {
        SharedArt.DrawCore(g, false);

        Draw.Text(
            Loc.T("newShipUnlocked.title", "UNLOCKED!"),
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
            Loc.T("newShipUnlocked.subTitle", "NEW STARTER SHIP!"),
            G.screenSize.x / 2,
            67,
            DB.pinch,
            Colors.textMain,
            null,
            null,
            null,
            torberel.text.TAlign.Center
        );

        // Reads only the first queued ship, relying on the list holding at least one entry.
        var ship = g.state.storyVars.unlockedShipsToAnnounce[0];
        var starter = StarterShip.ships[ship];

        // The box is 16 px wide per part and centred on x = 240; for example, 5 parts give width
        // 80 and left edge 200.
        var shipUIBox = g.Push(UK.shipPreview, new Rect(240 - starter.ship.parts.Count * 16 / 2.0, 100, starter.ship.parts.Count * 16, 46).round());
        var offset = shipUIBox.rect.xy;
        starter.ship.DrawShip(g, offset + new Vec(0, 20));

        // The tooltip sits 8 px past the box's right edge and 4 px above its top.
        if (shipUIBox.IsHover())
            g.tooltips.AddGlossary(offset + new Vec(starter.ship.parts.Count * 16 + 8, -4), starter.ship.GetGlossaryKey());

        // This Pop matches the Push above, so the name and button that follow are not drawn inside
        // the preview box.
        g.Pop();
        
        Draw.Text(
            Ship.GetName(ship),
            G.screenSize.x / 2,
            167,
            DB.pinch,
            Colors.textMain,
            null,
            null,
            null,
            torberel.text.TAlign.Center
        );

        SharedArt.ButtonText(
            g,
            new Vec(210, 193),
            UK.postRunRewards_continue,
            Loc.T("uiShared.btnContinue"),
            onMouseDown: this
        );
    }

    public override MusicState? GetMusic(G g) => Music.@void;

    public void OnMouseDown(G g, Box b)
    {
        // Must match the key given to ButtonText in Render, or clicks are ignored.
        if (b.key == UK.postRunRewards_continue)
        {
            Audio.Play(FSPRO.Event.Click);
            LeaveScreen(g);
        }
    }

    public void LeaveScreen(G g)
    {
        Cheevos.CheckShipUnlocks(g.state);
        g.CloseRoute(this);
    }
}
