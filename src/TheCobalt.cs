/*
 * Defines a 45-hull, 11-part boss that fights in front of a BGCobaltFight background and switches
 * to the CobaltDeath song once its hull reaches 0. PickNextIntent increments aiCounter on each
 * call and hands it to AI.MoveSet. The first call gets a one-entry opening list; every later call
 * gets a list of three patterns. Each pattern pairs a move toward the player's ship with a fixed
 * set of attacks, trash cards or heavy missiles.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapThree))]
public class TheCobalt : AI
{
    /// <summary>
    /// Starts at 1 and is incremented before use, so the first call to PickNextIntent sees 2 and
    /// plays the single opening pattern below.
    /// </summary>
    public int aiCounter = 1;
    /// <summary>
    /// Step size used by every pattern's move, applied as -moveDistance or +moveDistance depending
    /// on how the player's centre compares with this ship's centre.
    /// </summary>
    public int moveDistance = 3;
    public override string Name() => "The Cobalt";
    public override bool HasCoolerExplosion() => true;

    public override Song? GetSong(State s) {
        var song = Song.Polytrope;
        // If otherShip is null, the lifted comparison is false and the default song stays; at
        // exactly 0 hull the death song already plays.
        if (s.route is Combat c && c.otherShip?.hull <= 0) song = Song.CobaltDeath;
        return song;
    }
    public override void OnCombatStart(State s, Combat c) {
        c.bg = new BGCobaltFight();
    }
    /// <summary>
    /// With 11 parts, the centre index used by the move rule is 5, the weak-modifier eye cannon,
    /// flanked by two stunnable armored cannons. The two missiles parts sit at positions 2 and 8,
    /// which are the fromX values the patterns use for heavy missiles and trash cards.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character() { type = "theCobalt" };
        return new Ship
        {
            x = 3,
            hull = 45,
            hullMax = 45,
            shieldMaxBase = 15,
            chassisUnder = "chassis_cobalt_alt",
            ai = this,
            parts = new()
            {
                new Part { type = PType.wing, skin = "wing_cobalt" },
                new Part { type = PType.cannon, skin = "cannon_cobalt_side" },
                new Part { type = PType.missiles, skin = "missiles_cobalt" },
                new Part { type = PType.empty, skin = "scaffolding_cobalt" },
                new Part { type = PType.cannon, skin = "cannon_cobalt_main", stunnable = true, damageModifier = PDamMod.armor },
                new Part { type = PType.cannon, skin = "cannon_cobalt_eye", damageModifier = PDamMod.weak },
                new Part { type = PType.cannon, skin = "cannon_cobalt_main", stunnable = true, damageModifier = PDamMod.armor, flip = true },
                new Part { type = PType.empty, skin = "scaffolding_cobalt" },
                new Part { type = PType.missiles, skin = "missiles_cobalt" },
                new Part { type = PType.cannon, skin = "cannon_cobalt_side" },
                new Part { type = PType.wing, skin = "wing_cobalt", flip = true },
            }
        };
    }
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        aiCounter++;

        // Only the first call sees 2; the pattern matches the first entry of the main rotation
        // except for lighter centre cannons and no 4-damage shot at x 5.
        if (aiCounter == 2)
        {
            return AI.MoveSet(aiCounter, new System.Func<EnemyDecision>[] {
            delegate {
                // The player's centre plus 1 is compared with this ship's centre. A player at x 2
                // with 7 parts gives 2+3+1 = 6 against 3+5 = 8 for this ship at x 3, so it moves
                // -3. When the centres are equal, 6+1 > 6 and it moves +3, so neither branch
                // leaves the ship in place.
                return new EnemyDecision() {
                    actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1) <= (ownShip.x + ownShip.parts.Count / 2) ? -moveDistance : moveDistance),
                    intents = new List<Intent>()
                    {
                        new IntentAttack() { damage = 2, fromX = 0 },
                        new IntentAttack() { damage = 1, fromX = 1 },
                        new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Discard, fromX = 2 },
                        new IntentAttack() { damage = 2, fromX = 4 },
                        new IntentAttack() { damage = 2, fromX = 6 },
                        new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Deck, fromX = 8 },
                        new IntentAttack() { damage = 1, fromX = 9 },
                        new IntentAttack() { damage = 2, fromX = 10 }
                    }
                };
            },
            });
        }

        // Main rotation: the first pattern totals 12 attack damage plus two trash cards, and the
        // second keeps the same attacks but swaps the cards for heavy missiles. The third drops
        // cards and missiles for 13 damage centred on a 5-damage shot at fromX 5.
        return AI.MoveSet(aiCounter, new System.Func<EnemyDecision>[] {
            delegate {
                return new EnemyDecision() {
                    actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1) <= (ownShip.x + ownShip.parts.Count / 2) ? -moveDistance : moveDistance),
                    intents = new List<Intent>()
                    {
                        new IntentAttack() { damage = 2, fromX = 0 },
                        new IntentAttack() { damage = 1, fromX = 1 },
                        new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Discard, fromX = 2 },
                        new IntentAttack() { damage = 1, fromX = 4 },
                        new IntentAttack() { damage = 4, fromX = 5 },
                        new IntentAttack() { damage = 1, fromX = 6 },
                        new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Deck, fromX = 8 },
                        new IntentAttack() { damage = 1, fromX = 9 },
                        new IntentAttack() { damage = 2, fromX = 10 }
                    }
                };
            },
            delegate {
                return new EnemyDecision() {
                    actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1) <= (ownShip.x + ownShip.parts.Count / 2) ? -moveDistance : moveDistance),
                    intents = new List<Intent>()
                    {
                        new IntentAttack { damage = 2, fromX = 0 },
                        new IntentAttack { damage = 1, fromX = 1 },
                        new IntentMissile { missileType = MissileType.heavy, fromX = 2 },
                        new IntentAttack { damage = 1, fromX = 4 },
                        new IntentAttack { damage = 4, fromX = 5 },
                        new IntentAttack { damage = 1, fromX = 6 },
                        new IntentMissile { missileType = MissileType.heavy, fromX = 8 },
                        new IntentAttack { damage = 1, fromX = 9 },
                        new IntentAttack { damage = 2, fromX = 10 }
                    }
                };
            },
            delegate {
                // This is the only pattern with nothing at fromX 2 and 8.
                return new EnemyDecision() {
                    actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1) <= (ownShip.x + ownShip.parts.Count / 2) ? -moveDistance : moveDistance),
                    intents = new List<Intent>()
                    {
                        new IntentAttack() { damage = 1, fromX = 0 },
                        new IntentAttack() { damage = 1, fromX = 1 },
                        new IntentAttack() { damage = 2, fromX = 4 },
                        new IntentAttack() { damage = 5, fromX = 5 },
                        new IntentAttack() { damage = 2, fromX = 6 },
                        new IntentAttack() { damage = 1, fromX = 9 },
                        new IntentAttack() { damage = 1, fromX = 10 }
                    }
                };
            },
        });
    }
}
