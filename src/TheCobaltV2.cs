/*
 * Runs a two-phase boss. OnCombatStart gives its 15-hull, 9-part ship one stack of survive and
 * queues two crystal drones aimed at the player. When OnSurvived runs, it rebuilds that ship in
 * place as a 30-hull, 11-part ship with 10 queued shield and sets phase to 2. PickNextIntent reads
 * phase on every call: phase 1 offers one pattern, while phase 2 uses nearly the same
 * three-pattern rotation as TheCobalt's main fight. CobaltAltDeath also builds this ship for the
 * player and adds to specialExplosion from outside.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapThree), omitFromScreenshots = true)]
public class TheCobaltV2 : AI
{
    /// <summary>
    /// Starts at 1 and is incremented before use. OnSurvived does not reset it, so phase 2
    /// continues counting from wherever phase 1 stopped.
    /// </summary>
    public int aiCounter = 1;
    public int moveDistance = 3;

    /// <summary>
    /// Stays 1 until OnSurvived sets 2; nothing here sets it back, so phase 2 lasts for the rest of
    /// the fight.
    /// </summary>
    public int phase = 1;

    /// <summary>
    /// Never assigned in this class; CobaltAltDeath adds to it each frame of its scene.
    /// </summary>
    public double? specialExplosion;
    public override string Name() => "???";
    public override bool HasCoolerExplosion() => true;
    public override Song? GetSong(State s) => Song.Boss;

    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGCobaltFight();
        // otherShip here is this AI's own ship, the same one OnSurvived later edits.
        c.otherShip.Add(Status.survive, 1);
        c.Queue(new ASpawn() { thing = new CrystalDrone() { targetPlayer = true }, fromX = 7 });
        c.Queue(new ASpawn() { thing = new CrystalDrone() { targetPlayer = true }, fromX = 8 });

    }

    /// <summary>
    /// Phase 1 layout: 9 parts, so the move rule's centre index is 4, the weak cobalt cannon
    /// between two stunnable armored cannons. The outer wings and the cannons at positions 1 and 7
    /// are invincible; the rest are not.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character() { type = "theCobalt" };
        return new Ship
        {
            x = 3,
            hull = 15,
            hullMax = 15,
            shieldMaxBase = 20,
            chassisUnder = "chassis_cobalt_under_phase1",
            chassisOver = "chassis_cobalt_over_phase1",
            ai = this,
            parts = new()
            {
                    new Part { type = PType.wing, skin = "wing_ancient", invincible = true },
                new Part { type = PType.cannon, skin = "cannon_ancient", invincible = true },
                new Part { type = PType.missiles, skin = "missiles_ancient" },
                new Part { type = PType.cannon, skin = "cannon_ancient", stunnable = true, damageModifier = PDamMod.armor },
                new Part { type = PType.cannon, skin = "cannon_cobalt", damageModifier = PDamMod.weak },
                new Part { type = PType.cannon, skin = "cannon_ancient", stunnable = true, damageModifier = PDamMod.armor, flip = true },
                new Part { type = PType.missiles, skin = "cockpit_ancient" },
                    new Part { type = PType.cannon, skin = "cannon_ancient", invincible = true },
                    new Part { type = PType.wing, skin = "wing_ancient", flip = true, invincible = true }
            }
        };
    }

    public override void OnSurvived(State s, Combat c) {
        // Refills the ship to a full 30 of 30 hull and grants 10 shield to this AI's side, since
        // targetPlayer is false.
        c.otherShip.hullMax = 30;
        c.otherShip.hull = 30;
        c.QueueImmediate(new AStatus() { status = Status.shield, targetPlayer = false, statusAmount = 10 });
        phase = 2;
        // The new list matches TheCobalt's 11-part layout slot for slot, with ancient skins, so
        // positions 2 and 8 again hold the missiles parts the phase 2 patterns use, and no part is
        // invincible any more.
        c.otherShip.parts = new()
        {
            new Part { type = PType.wing, skin = "wing_ancient" },
            new Part { type = PType.cannon, skin = "cannon_ancient" },
            new Part { type = PType.missiles, skin = "missiles_ancient" },
            new Part { type = PType.empty, skin = "scaffolding_ancient" },
            new Part { type = PType.cannon, skin = "cannon_ancient", stunnable = true, damageModifier = PDamMod.armor },
            new Part { type = PType.cannon, skin = "cannon_cobalt", damageModifier = PDamMod.weak },
            new Part { type = PType.cannon, skin = "cannon_ancient", stunnable = true, damageModifier = PDamMod.armor, flip = true },
            new Part { type = PType.empty, skin = "scaffolding_ancient" },
            new Part { type = PType.missiles, skin = "cockpit_ancient" },
            new Part { type = PType.cannon, skin = "cannon_ancient" },
            new Part { type = PType.wing, skin = "wing_ancient", flip = true }
        };
        c.otherShip.chassisOver = null;
        c.otherShip.chassisUnder = "chassis_cobalt";
        // Growing from 9 to 11 parts moves the centre index from 4 to 5, so shifting x left by 1
        // keeps the centre column: at x 3 the old centre is 3+4 = 7 and the new one 2+5 = 7.
        c.otherShip.x -= 1;
        // xLerped is set alongside x, as SwapShips does in CobaltAltDeath.
        c.otherShip.xLerped = c.otherShip.x;
    }
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        aiCounter++;

        // Phase 1 passes a one-entry list, hitting from fromX 3, 4 and 5 for 10 damage in total
        // and putting a trash card in the deck from fromX 6.
        if (phase == 1)
        {
            return AI.MoveSet(aiCounter, new System.Func<EnemyDecision>[] {
            delegate {
                // parts.Count is read on each call, so this ship's centre is x + 4 in phase 1 and
                // x + 5 after OnSurvived swaps in 11 parts.
                return new EnemyDecision() {
                    actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1) <= (ownShip.x + ownShip.parts.Count / 2) ? -moveDistance : moveDistance),
                    intents = new List<Intent>() {
                        new IntentAttack() { damage = 3, fromX = 3 },
                        new IntentAttack() { damage = 4, fromX = 4 },
                        new IntentAttack() { damage = 3, fromX = 5 },
                        new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Deck, fromX = 6 }
                    }
                };
            },
            });
        }
        if (aiCounter == 1)
        {
            return AI.MoveSet(aiCounter, new System.Func<EnemyDecision>[] {
            delegate {
                return new EnemyDecision() {
                    actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1) <= (ownShip.x + ownShip.parts.Count / 2) ? -moveDistance : moveDistance),
                    intents = new List<Intent>() {
                        new IntentAttack() { damage = 2, fromX = 0 },
                        new IntentAttack() { damage = 1, fromX = 1 },
                        new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Deck, fromX = 2 },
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

        // Phase 2 rotation: the same three patterns as TheCobalt's main rotation, except that the
        // first pattern's trash card at fromX 2 goes to the deck rather than the discard pile.
        return AI.MoveSet(aiCounter, new System.Func<EnemyDecision>[] {
            delegate {
                return new EnemyDecision() {
                    actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1) <= (ownShip.x + ownShip.parts.Count / 2) ? -moveDistance : moveDistance),
                    intents = new List<Intent>() {
                        new IntentAttack() { damage = 2, fromX = 0 },
                        new IntentAttack() { damage = 1, fromX = 1 },
                        new IntentGiveCard { card = new ColorlessTrash(), destination = CardDestination.Deck, fromX = 2 },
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
