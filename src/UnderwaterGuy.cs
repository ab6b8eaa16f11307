/*
 * Defines a 24-hull, unshielded 7-part enemy on an underwater background. Each of its turns is two
 * 3-damage shots, from fromX 1 and 5, each of which puts a Fear card into the hand on a hit.
 * PickNextIntent passes aiCounter to MoveSet with two patterns that differ only in the first
 * number given to AIHelpers.MoveToAimAt.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapThree))]
public class UnderwaterGuy : AI
{
    public override string Name() => "Aquatic Lifeform";

    /// <summary>
    /// Post-incremented in PickNextIntent, so the first call passes 0 to MoveSet and the next
    /// passes 1, unlike the Cobalt fights, which increment first.
    /// </summary>
    public int aiCounter = 0;

    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGUnderwater();
    }

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character() { type = "fish" };
        return new Ship
        {
            x = 6,
            hull = 24,
            hullMax = 24,
            shieldMaxBase = 0,
            ai = this,
            chassisUnder = "chassis_fish",
            parts = new()
            {
                new Part { type = PType.wing, skin = "wing_fish" },
                new Part { type = PType.empty, skin = "scaffolding_ancient" },
                new Part { type = PType.cannon, skin = "cannon_fish" },
                new Part { type = PType.cockpit, skin = "cockpit_fish" },
                new Part { type = PType.cannon, skin = "cannon_fish", flip = true },
                new Part { type = PType.empty, skin = "scaffolding_ancient", flip = true },
                new Part { type = PType.wing, skin = "wing_fish", flip = true }
            }
        };
    }
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        return MoveSet(aiCounter++, new System.Func<EnemyDecision>[] {
            delegate {
                // The first pattern passes 1 and the second passes 5 to MoveToAimAt, the same
                // values as the two shots' fromX; the 99 is passed unchanged in both.
                return new EnemyDecision() {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99),
                    intents = new List<Intent>()
                    {
                        new IntentAttack { damage = 3, fromX = 1, cardOnHit = new Fear(), destination = CardDestination.Hand },
                        new IntentAttack { damage = 3, fromX = 5, cardOnHit = new Fear(), destination = CardDestination.Hand },
                    }
                };
            },
            delegate {
                return new EnemyDecision() {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 5, 99),
                    intents = new List<Intent>()
                    {
                        new IntentAttack { damage = 3, fromX = 1, cardOnHit = new Fear(), destination = CardDestination.Hand },
                        new IntentAttack { damage = 3, fromX = 5, cardOnHit = new Fear(), destination = CardDestination.Hand }
                    }
                };
            }
        });
    }
}
