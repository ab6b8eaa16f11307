/*
 * Scripted, rewardless Soggins encounter with specialFight "sogginsMissileEvent". Soggins starts
 * with backwardsMissiles 6, plus one more Add call when hard events are on. While that status is
 * above 1, each turn aims and threatens normal, corrode and seeker missiles. Once it is 1 or less,
 * the turn is an escape intent instead. The first escape uses the "sogginsEscapeIntent" tag. Later
 * ones switch the character to the "mad" loop and use "sogginsEscapeIntentPlease".
 */
using System.Collections.Generic;

public class SogginsEvent : AI 
{
    /// <summary>
    /// Set by the first escape decision. From the next escape decision on, it triggers the mad
    /// character.
    /// </summary>
    public bool sogginsIsMadAtYou;

    public override string Name()
    {
        return "\"SOGGINS'S VERY COOL SHIP\"";
    }
    
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "soggins",
            deckType = Deck.soggins
        };
        return new Ship
        {
            x = 7,
            hull = 16,
            hullMax = 16,
            shieldMaxBase = 0,
            ai = this,
            chassisUnder = "chassis_junker",
            parts = new List<Part>
            {
                new Part
                {
                    type = PType.wing,
                    skin = "wing_junkerAlt"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_junker"
                },
                new Part
                {
                    type = PType.cockpit,
                    skin = "cockpit_junker"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_junker"
                },
                new Part
                {
                    type = PType.wing,
                    skin = "wing_junkerAlt",
                    flip = true
                }
            }
        };
        
    }

    public override void OnCombatStart(State s, Combat c)
    {
        c.otherShip.Add(Status.backwardsMissiles, 6);
        if (s.GetHardEvents())
        {
            c.otherShip.Add(Status.backwardsMissiles);
        }
        c.specialFight = "sogginsMissileEvent";
        c.noReward = true;
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        // The threshold is strictly above 1, so a count of 1 already leads to escape.
        if (ownShip.Get(Status.backwardsMissiles) > 1)
        {

            return new EnemyDecision
            {
                actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99, false, null, false, false),
                intents = new List<Intent>
                {
                    new IntentMissile
                    {
                        missileType = MissileType.normal,
                        fromX = 1
                    },
                    new IntentMissile
                    {
                        missileType = MissileType.corrode,
                        fromX = 2
                    },
                    new IntentMissile
                    {
                        missileType = MissileType.seeker,
                        fromX = 3
                    }
                }
            };
        }
        if (sogginsIsMadAtYou)
        {
            // Replaces the character with a new one that keeps type and deck and adds loopTag
            // "mad".
            character = new Character
            {
                type = "soggins",
                deckType = Deck.soggins,
                loopTag = "mad"
            };
        }
        // Set after the check, so the first escape decision keeps the calm tag and only later ones
        // use the mad one.
        sogginsIsMadAtYou = true;
        return new EnemyDecision
        {
            intents = new List<Intent>
            {
                new IntentEscape
                {
                    // The tag follows loopTag. The character from BuildShipForSelf sets no
                    // loopTag, so "mad" only appears after the replacement above.
                    dialogueTag = ((character.loopTag == "mad") ?  "sogginsEscapeIntentPlease" : "sogginsEscapeIntent"),
                    postEscapeScript = ".after_soggins_escape"
                }
            }
        };
    }
}
