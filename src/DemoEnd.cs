/// <summary>
/// Scripts an ending that plays inside a combat. CobaltAltDeath keeps running while its scene clock
/// advances. At 4 seconds it puts the player in TheCobaltV2's ship with 1 hull and a one-card deck,
/// and sets InvisiblePlaceholder's one-part empty ship opposite. At 7 it starts a shout sequence,
/// and at 12 it switches to the finale map and route.
/// </summary>
[AIMeta(omitFromScreenshots = true)]
public class InvisiblePlaceholder : AI
{
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character() { type = "theCobalt" };
        return new Ship {
            hullMax = 1,
            hull = 1,
            parts = new() { new Part() { type = PType.empty } },
            chassisUnder = null,
            ai = this,
        };
    }
}

public class CobaltAltDeath : CardAction
{
    public double sceneTimer = 0;
    /// <summary>
    /// Each flag makes its step fire only once. Because the checks form an else-if chain, at most
    /// one step runs per frame: a frame that jumps the clock from 3.9 to 7.5 swaps ships now and
    /// starts the shout on the next frame.
    /// </summary>
    public bool didSwap = false;
    public bool didLine = false;
    public bool didLeave = false;
    public override bool CanSkipTimerIfLastEvent() {
        return false;
    }

    public override void Begin(G g, State s, Combat c)
    {
        timer = 1;
    }

    public override void Update(G g, State s, Combat c)
    {
        timer = 1;
        // specialExplosion is nullable, so while it is null this addition leaves it null.
        if (c.otherShip.ai is TheCobaltV2 bleh) {
            bleh.specialExplosion += g.dt * 0.25;
        }
        sceneTimer += g.dt;
        if (!didSwap && sceneTimer > 4) {
            didSwap = true;
            SwapShips(s, c);
        }
        else if (!didLine && sceneTimer > 7) {
            didLine = true;
            Narrative.ActivateShoutSequence(g, c, "CobaltAftermathCatShout");
        }
        else if (!didLeave && sceneTimer > 12) {
            didLeave = true;
            LeaveToFinaleZone(s);
        }
    }

    private static void LeaveToFinaleZone(State s)
    {
        s.map = new MapFinale();
        s.map.Populate(s, s.rngZone.Offshoot());
        s.storyVars.ResetAfterCombat();
        s.ChangeRoute(() => new MapRoute());
    }

    private static void SwapShips(State s, Combat c)
    {
        Ship newShip = new TheCobaltV2().BuildShipForSelf(s);
        // Keeps the new ship centred where the old one was: an old ship at x 2 with 7 parts gives
        // goal 5, and the 9-part replacement is placed at 5 - 4 = 1.
        int goal = s.ship.x + s.ship.parts.Count / 2;
        s.ship = newShip;
        s.ship.isPlayerShip = true;
        s.ship.xLerped = s.ship.x = goal - s.ship.parts.Count / 2;
        s.ship.hull = 1;
        s.ship.hullMax = 3;
        s.ship.shieldMaxBase = 3;
        s.artifacts.Clear();
        s.deck.Clear();
        c.hand.Clear();
        c.exhausted.Clear();
        c.discard.Clear();
        s.deck.Add(new EphemeralCannon());
        s.characters = new() { new Character() { type = "comp", deckType = Deck.colorless } };

        InvisiblePlaceholder placeholder = new();
        c.otherShip = placeholder.BuildShipForSelf(s);
        c.otherShip.ai = placeholder;
        c.otherShip.x = s.ship.x - 20;

        c.bg = new BGCobaltAftermath();
    }
}
