/*
 * Enemy AI for a football match. At combat start it places the player goal at playerGoal (0 by
 * default), a ball at 9 and its own goal at enemyGoal (18), turns off rewards, plays opening
 * dialogue and gives the player one ace. Each attack hit on it raises yellowCards: the first two
 * add a YellowCardTrash to hand, and the third makes it escape. SomeoneGotAGoal queues win or lose
 * dialogue, then an escape. Every turn keeps a 3-damage attack and moves the ship so part 1 lines
 * up with the ball.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[AIMeta]
public class FootballFoe : AI 
{
    /// <summary>
    /// Consumed on the first PickNextIntent call, which adds autododgeLeft to the enemy ship once.
    /// </summary>
    public bool firstTurn = true;
    /// <summary>
    /// Post-incremented once per PickNextIntent. Its value mod 3 picks the extra dodge intent.
    /// </summary>
    public int aiCounter;
    public int playerGoal;
    public int enemyGoal = 18;
    public int yellowCards = 0;

    public override string Name()
    {
        return "Glorious Sport Arena";
    }
    
    public override FightModifier GetModifier(State s, Combat c)
    {
        return new MSports();
    }
    
    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGVanilla
        {
            midgroundArt = MidgroundArt.SpaceStation
        };
        // Each object is keyed in stuff by the same x it is given.
        c.stuff.Add(playerGoal, new FootballGoal() {x = playerGoal, isPlayerGoal = true});
        c.stuff.Add(9, new Football() {x = 9});
        c.stuff.Add(enemyGoal, new FootballGoal() {x = enemyGoal});
        c.noReward = true;
        c.Queue(new ADelay {time = 0, timer = 0.5});
        c.Queue(new AMidCombatDialogue {script = ".sasha_midcombat"});
        c.Queue(new AStatus {targetPlayer = true, status = Status.ace, statusAmount = 1});
    }

    public override void OnHitByAttack(State s, Combat c, int worldX, AAttack attack)
    {
        yellowCards++; 
        c.Queue(new ADelay {time = 0, timer = 0.5});
        // The script name carries the count, so the first hit plays "Sasha_YellowCard_You_1" and
        // the third plays "..._3".
        c.Queue(new AMidCombatDialogue {script = "Sasha_YellowCard_You_" + yellowCards});
        // Hits 1 and 2 add the trash card. Hit 3 and any later hit queue the escape instead.
        if (yellowCards < 3) c.Queue(new AAddCard {card = new YellowCardTrash(), destination = CardDestination.Hand});
        else c.Queue(new AEscape {targetPlayer = false});
    }

    public void SomeoneGotAGoal(Combat c, bool wasPlayer)
    {
        if (wasPlayer) c.Queue(new AMidCombatDialogue {script = "Sasha_YouWin"});
        else c.Queue(new AMidCombatDialogue {script = "Sasha_YouLose"}); 
        // An escape is queued for both outcomes, so either goal ends the fight.
        c.Queue(new AEscape {targetPlayer = false});
    }

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "sasha",
            canExplode = false,
            deckType = Deck.sasha
        };
        return new Ship
        {
            x = 8,
            hull = 16,
            hullMax = 16,
            shieldMaxBase = 5,
            ai = this,
            parts = new List<Part>
            {
                new Part
                {
                    type = PType.wing
                },
                new Part
                {
                    type = PType.cannon
                },
                new Part
                {
                    type = PType.wing,
                    flip = true
                }
            }
        };
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        List<Intent> intents = new()
        {
            new IntentAttack
            {
                damage = 3,
                fromX = 1
            }
        };
        // Example for aiCounter 0, 1, 2, 3: autododgeRight from part 2, attack only, autododgeLeft
        // from part 0, then autododgeRight again.
        if (aiCounter % 3 == 0)
        {
            intents.Add(new IntentStatus
            {
                status = Status.autododgeRight,
                targetSelf = true,
                amount = 1,
                fromX = 2
            });
        }
        if (aiCounter % 3 == 2)
        {
            intents.Add(new IntentStatus
            {
                status = Status.autododgeLeft,
                targetSelf = true,
                amount = 1,
                fromX = 0
            });
        }
        List<Func<EnemyDecision>> r = new List<Func<EnemyDecision>>();
        r.Add(() => 
        {
            // The ball is found by type. The move distance is ball.x - (ownShip.x + 1), which
            // brings part index 1, the cannon, over the ball. At the start the ship is at 8 and
            // the ball at 9, so the distance is 0.
            StuffBase stuffBase = c.stuff.Values.FirstOrDefault((StuffBase d) => d is Football);
            return new EnemyDecision
            {
                actions = ((stuffBase != null) ? AIHelpers.Move(stuffBase.x - (ownShip.x + 1)) : null),
                intents = intents
            };
        });
        if (firstTurn)
        {
            firstTurn = false;
            c.otherShip.Add(Status.autododgeLeft);
        }
        // r has a single entry, so GetModulo picks it whatever the counter is. The post-increment
        // still advances aiCounter for next turn's mod-3 checks.
        return r.GetModulo(aiCounter++)();
    }
}
