/*
 * Resolves one attack from a ship or a midrow drone against the other ship. Begin picks the firing
 * column from the drone column, an explicit fromX or the first active cannon, and raycasts from
 * it. It may hand the shot off instead: to a volley over all player cannons, or, through
 * ApplyAutododge, to a queued move followed by this same attack. Otherwise it applies artifact
 * modifiers, resolves a drone or hull hit, queues follow-up actions, and updates story flags,
 * artifact hooks and effects. GetTooltips and GetIcon share DoWeHaveCannonsThough to warn when the
 * player has nothing to fire from.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class AAttack : CardAction
{
    /// <summary>
    /// Damage passed to NormalDamage on a non-beam hull hit; beam hits don't use it there.
    /// </summary>
    public int damage;
    public bool isBeam;
    /// <summary>
    /// Only checked for null: when set and the player is hit, an energy change of one is queued.
    /// </summary>
    public int? givesEnergy;
    public Status? status;
    public int statusAmount;
    public Card? cardOnHit;
    /// <summary>
    /// Where the deep copy of cardOnHit is added on a hull hit.
    /// </summary>
    public CardDestination destination;
    public int moveEnemy = 0;
    public bool stunEnemy = false;
    public bool weaken = false;
    public bool brittle = false;
    public bool armorize = false;
    public bool piercing = false;
    /// <summary>
    /// True when the shot is aimed at the player; it picks both the hit ship and the shooter in
    /// Begin and GetFromX.
    /// </summary>
    public bool targetPlayer;
    public bool fast = false;
    public bool paybackAttack = false;
    /// <summary>
    /// When false, a player cannon attack with more than one cannon is handed to
    /// AVolleyAttackFromAllCannons; when true the attack fires as a single shot.
    /// </summary>
    public bool multiCannonVolley = false;
    /// <summary>
    /// Depth of the payback chain: each retaliation carries one more, and none is queued once the
    /// count reaches 100.
    /// </summary>
    public int paybackCounter;
    public bool storyFromStrafe;
    public bool storyFromPayback;

    /// <summary>
    /// World column of a firing midrow object. When set, the ray starts there and the cannon-only
    /// artifact hooks, stun charge, libra and rumble are skipped. The attack is dropped if nothing
    /// sits in that column.
    /// </summary>
    public int? fromDroneX = null;
    /// <summary>
    /// Deep-copied and queued when a non-beam shot leaves the target's hull at zero or below.
    /// </summary>
    public List<CardAction>? onKillActions = null;
    /// <summary>
    /// Local part index to fire from; it overrides the cannon search in GetFromX.
    /// </summary>
    public int? fromX = null;

    /// <summary>
    /// Returns the explicit fromX, else the shooter's first active cannon as an index into its part
    /// list, which is a local x. It returns null when neither exists, and Begin then builds no ray.
    /// </summary>
    private int? GetFromX(State s, Combat c)
    {
        if (this.fromX != null)
        {
            return this.fromX;
        }
        
        var cannonIndex = (targetPlayer ? c.otherShip : s.ship).parts.FindIndex(p => p.type == PType.cannon && p.active);
        if (cannonIndex != -1)
            return cannonIndex;

        return null;
    }

    public override void Begin(G g, State s, Combat c)
    {
        var hitShip = this.targetPlayer ? s.ship : c.otherShip;
        var shooter = this.targetPlayer ? c.otherShip : s.ship;

        if (hitShip == null || shooter == null)
            return;
        // A target already at zero hull or below takes no further attacks.
        if (hitShip.hull <= 0)
            return;
        
        // If the firing drone is no longer in the midrow, the shot is dropped.
        if (fromDroneX.HasValue && !c.stuff.ContainsKey(fromDroneX.Value))
            return;
        
        var fromX = GetFromX(s, c);
        // Drone shots raycast from a world column and ship shots from a local column; with neither
        // source there is no ray.
        var ray = fromDroneX.HasValue ? CombatUtils.RaycastGlobal(c, hitShip, true, fromDroneX.Value) : fromX.HasValue ? CombatUtils.RaycastFromShipLocal(s, c, fromX.Value, targetPlayer) : null;
        // Captured before any modifiers run. Libra applies only to ship-fired shots, and it later
        // gives the shooter temporary shield.
        var libraCheck = shooter.Get(Status.libra) > 0 && !fromDroneX.HasValue;

        // A player ship attack with more than one cannon is split: a deep copy goes to
        // AVolleyAttackFromAllCannons and this action ends with no delay.
        if (!this.targetPlayer && !fromDroneX.HasValue && g.state.ship.GetPartTypeCount(PType.cannon, false) > 1 && !multiCannonVolley)
        {
            c.QueueImmediate(new AVolleyAttackFromAllCannons()
            {
                attack = Mutil.DeepCopy(this),
            });
            timer = 0;
            return;
        }

        // If the target autododges, the move and this attack have already been requeued, so this
        // run stops.
        if (ray != null && ApplyAutododge(c, hitShip, ray))
        {
            return;
        }
        
        // On player cannon shots, artifacts may turn on piercing and stun; each artifact that does
        // so pulses.
        if (!targetPlayer && !fromDroneX.HasValue)
        {
            foreach (var item in s.EnumerateAllArtifacts())
            {
                if (item.OnPlayerAttackMakeItPierce(s, c) == true)
                {
                    this.piercing = true;
                    item.Pulse();
                }
            }
            
            foreach (var item in s.EnumerateAllArtifacts())
            {
                if (item.ModifyAttacksToStun(s, c) == true)
                {
                    this.stunEnemy = true;
                    item.Pulse();
                }
            }
        }
        
        if (!targetPlayer && fromDroneX.HasValue)
        {
            foreach (var item in s.EnumerateAllArtifacts())
            {
                if (item.OnDroneAttackEnemyMakeItPierce(s, c) == true)
                {
                    this.piercing = true;
                    item.Pulse();
                }
            }
        }

        // One stun charge is spent per player cannon shot, but only when the shot isn't already
        // stunning. Example: with 2 charges and no stun flag, 1 charge is left and stunEnemy
        // becomes true.
        if (!stunEnemy && s.ship.Get(Status.stunCharge) > 0 && !targetPlayer && !fromDroneX.HasValue)
        {
            s.ship.Set(Status.stunCharge, s.ship.Get(Status.stunCharge) - 1);
            stunEnemy = true;
        }
        
        // Every player cannon shot also queues AJupiterShoot with a copy of this attack as
        // modified so far.
        if (!fromDroneX.HasValue && !targetPlayer)
        {
            c.QueueImmediate(new AJupiterShoot()
            {
                attackCopy = Mutil.DeepCopy(this)
            });
        }
        
        // With no ray nothing is hit, so the action ends at once after libra and the artifacts'
        // OnPlayerAttack hooks.
        if (ray == null)
        {
            timer = 0;

            if (libraCheck)
                DoLibraEffect(c, shooter);
            
            foreach (var item in s.EnumerateAllArtifacts())
            {
                item.OnPlayerAttack(s, c);
            }
            
            return;
        }

        // A struck drone counts as invincible if it says so itself or if any artifact makes it so.
        if (ray.hitDrone)
        {
            var invincible = c.stuff[ray.worldX].Invincible();
            foreach (var item in s.EnumerateAllArtifacts())
            {
                if (item.ModifyDroneInvincibility(s, c, c.stuff[ray.worldX]) == true)
                {
                    invincible = true;
                    item.Pulse();
                }
            }
            
            // A bubble shield absorbs a non-piercing shot and is removed, even on an invincible
            // drone. Otherwise an invincible drone runs its shot-while-invincible actions, and a
            // vulnerable one queues its destroyed actions, plays its destroyed effect and is
            // removed from the midrow.
            if (c.stuff[ray.worldX].bubbleShield && !piercing)
            {
                c.stuff[ray.worldX].bubbleShield = false;
            }
            else if (invincible)
            {
                c.QueueImmediate(c.stuff[ray.worldX].GetActionsOnShotWhileInvincible(s, c, !targetPlayer, damage));
            }
            else
            {
                c.QueueImmediate(c.stuff[ray.worldX].GetActionsOnDestroyed(s, c, !targetPlayer, ray.worldX));
                if (c.stuff.TryGetValue(ray.worldX, out var thing))
                {
                    thing.DoDestroyedEffect(s, c);
                }

                c.stuff.Remove(ray.worldX);
            }
        }

        // Fast shots, such as payback retaliations, use a 0.2 timer.
        timer = fast ? 0.2 : TIMER_DEFAULT;
        DamageDone dmg = new DamageDone();

        if (ray.hitShip)
        {
            // Normal shots go through NormalDamage, which reports the hull and shield outcome.
            // Beams deal no damage here and only record a hull hit for the cannon effect.
            if (!this.isBeam)
            {
                dmg = hitShip.NormalDamage(s, c, damage, ray.worldX, this.piercing);
            }
            else
            {
                
                dmg = new DamageDone() { hitHull = true, hitShield = false, poppedShield = false };
            }

            // Hitting a stunnable part stuns it even when the attack has no stun flag.
            if (hitShip.GetPartAtWorldX(ray.worldX)?.stunnable ?? false)
            {
                stunEnemy = true;
            }

            // A non-beam hit on a ship holding payback or temporary payback fires back at the
            // shooter. The damage is the sum of both statuses, passed through GetActualDamage.
            // Example: payback 1 and tempPayback 2 give a fast attack based on 3 damage, with
            // paybackCounter + 1.
            if (!this.isBeam)
            {
                if (hitShip.Get(Status.payback) > 0 || hitShip.Get(Status.tempPayback) > 0)
                {
                    if (paybackCounter < 100)
                    {
                        c.QueueImmediate(new AAttack()
                        {
                            paybackCounter = paybackCounter + 1,
                            damage = Card.GetActualDamage(s, hitShip.Get(Status.payback) + hitShip.Get(Status.tempPayback), !targetPlayer),
                            targetPlayer = !targetPlayer,
                            fast = true,
                            storyFromPayback = true,
                        });
                    }
                }
            }
            
            // Follow-ups from here are queued only for a hull hit. Moves, statuses and part
            // effects aim at the hit ship and at its struck column.
            if (moveEnemy != 0)
            {
                c.QueueImmediate(new AMove
                {
                    dir = moveEnemy,
                    targetPlayer = targetPlayer
                });
            }
            
            if (status != null)
            {
                c.QueueImmediate(new AStatus
                {
                    status = (Status)status,
                    statusAmount = statusAmount,
                    targetPlayer = targetPlayer
                });
            }

            if (givesEnergy != null && targetPlayer)
            {
                c.QueueImmediate(new AEnergy
                {
                    changeAmount = 1
                });
            }

            if (cardOnHit != null)
            {
                c.QueueImmediate(new AAddCard
                {
                    card = Mutil.DeepCopy(cardOnHit),
                    destination = destination
                });
            }

            if (stunEnemy)
            {
                c.QueueImmediate(new AStunPart
                {
                    worldX = ray.worldX
                });
            }

            if(weaken)
            {
                c.QueueImmediate(new AWeaken
                {
                    worldX = ray.worldX
                });
            }
            if (brittle)
            {
                c.QueueImmediate(new ABrittle
                {
                    worldX = ray.worldX
                });
            }

            // A hit ship holding reflexive coating armors the struck part, with
            // justTheActiveOverride set.
            if (hitShip.Get(Status.reflexiveCoating) >= 1)
            {
                c.QueueImmediate(new AArmor
                {
                    worldX = ray.worldX,
                    targetPlayer = targetPlayer,
                    justTheActiveOverride = true
                });
            }
            if (armorize)
            {
                c.QueueImmediate(new AArmor
                {
                    worldX = ray.worldX,
                    targetPlayer = targetPlayer
                });
            }

        }

        // Once a ray exists, libra fires for hits and misses alike.
        if (libraCheck)
            DoLibraEffect(c, shooter);

        if (!isBeam)
        {
            if (!targetPlayer && !fromDroneX.HasValue)
            {
                Input.Rumble(0.5);
            }
        }
        
        // Story flags and artifact hooks are updated only for non-beam shots.
        if (!isBeam)
        {
            // For enemy shots, story flags record hits and misses. A shot that hits neither ship
            // nor drone counts as the player dodging.
            if (targetPlayer)
            {
                if (!ray.hitShip && !ray.hitDrone)
                {
                    g.state.storyVars.enemyShotJustMissed = true;
                }

                if (ray.hitShip)
                {
                    g.state.storyVars.enemyShotJustHit = true;
                }

                foreach (var item in s.EnumerateAllArtifacts())
                {
                    item.OnEnemyAttack(s, c);
                }

                if (!ray.hitShip && !ray.hitDrone)
                {
                    foreach (var item in s.EnumerateAllArtifacts())
                    {
                        item.OnPlayerDodgeHit(s, c);
                    }
                }
                
            }
            else
            {
                if (ray.hitDrone)
                {
                    g.state.storyVars.playerJustShotAMidrowObject = true;
                }

                if (!ray.hitShip && !ray.hitDrone)
                {
                    g.state.storyVars.playerShotJustMissed = true;
                }
                else
                {
                    // The player-miss flag is cleared on any hit, while the hit flags are only
                    // ever set here.
                    g.state.storyVars.playerShotJustMissed = false;
                }

                if (ray.hitShip)
                {
                    g.state.storyVars.playerShotJustHit = true;
                }
                
                g.state.storyVars.playerShotWasFromStrafe = storyFromStrafe;
                g.state.storyVars.playerShotWasFromPayback = storyFromPayback;

                // Drone shots don't count as player attacks for OnPlayerAttack.
                if (!fromDroneX.HasValue)
                {
                    foreach (var item in s.EnumerateAllArtifacts())
                    {
                        item.OnPlayerAttack(s, c);
                    }
                }
                

                if (ray.hitShip)
                {
                    // The enemy AI, if there is one, is told about the hit, with the struck column
                    // and this attack.
                    if (c.otherShip.ai != null)
                    {
                        c.otherShip.ai.OnHitByAttack(s, c, ray.worldX, this);
                    }

                    foreach (var item in s.EnumerateAllArtifacts())
                    {
                        item.OnEnemyGetHit(s, c);
                    }
                }

                if (ray.hitDrone)
                {
                    foreach (var item in s.EnumerateAllArtifacts())
                    {
                        item.OnPlayerDestroyDrone(s, c);
                    }
                }

                if (!ray.hitShip && !ray.hitDrone && !fromDroneX.HasValue)
                {
                    foreach (var item in s.EnumerateAllArtifacts())
                    {
                        item.OnEnemyDodgePlayerAttack(s, c);
                    }
                }

                // On a clean miss, the columns one left and one right of the shot are probed; if
                // the ship sits in either, artifacts get the near-miss hook. Example: a miss at
                // column 4 with the ship's edge at 5 triggers it.
                if (!ray.hitShip && !ray.hitDrone)
                {
                    bool hit = false;
                    for (int i = -1; i <= 1; i += 2)
                    {
                        var ray2 = CombatUtils.RaycastGlobal(c, hitShip, true, ray.worldX + i);
                        if (ray2.hitShip)
                            hit = true;
                    }
                    if (hit)
                    {
                        foreach (var item in s.EnumerateAllArtifacts())
                        {
                            item.OnEnemyDodgePlayerAttackByOneTile(s, c);
                        }
                    }
                }
            }
            
            // On-kill actions are deep-copied, so the stored list stays unchanged, and each copy
            // is flagged so it can run after the kill.
            if (hitShip.hull <= 0 && onKillActions != null)
            {
                var copyDoNotEdit = Mutil.DeepCopy(onKillActions);
                foreach (var item in copyDoNotEdit)
                {
                    item.canRunAfterKill = true;
                }
                c.QueueImmediate(copyDoNotEdit);
            }
        }

        // Flashes the firing source: the drone if it is one of the four pulsing types, otherwise
        // the cannon part at the firing column.
        if (fromDroneX.HasValue)
        {
            c.stuff.TryGetValue(fromDroneX.Value, out var thing);
            if (thing is AttackDrone ad) ad.pulse = 1;
            if (thing is EnergyDrone ed) ed.pulse = 1;
            if (thing is ShieldDrone sd) sd.pulse = 1;
            if (thing is JupiterDrone jd) jd.pulse = 1;
        }
        else
        {
            // fromX has a value here, because a ship shot reaches this point only with a ray built
            // from fromX.
            var part = shooter.GetPartAtLocalX(fromX.Value);
            if (part != null) part.pulse = 1;
        }
        
        EffectSpawner.Cannon(g, targetPlayer, ray, dmg, isBeam);
    }

    /// <summary>
    /// A target holding autododge is shifted just clear of the shot column and spends one stack,
    /// and the move is requeued ahead of this same attack. Right dodge wins when both are held;
    /// beams and misses never trigger it.
    /// </summary>
    private bool ApplyAutododge(Combat c, Ship target, RaycastResult ray)
    {
        if (ray.hitShip && !isBeam)
        {
            if (target.Get(Status.autododgeRight) > 0)
            {
                target.Add(Status.autododgeRight, -1);
                // Moves right until the ship's left edge sits one column past the shot. Example: x
                // 5 and a shot at 7 give diff 3, so the new x is 8.
                int diff = ray.worldX - target.x + 1;
                c.QueueImmediate(new List<CardAction>
                {
                    new AMove
                    {
                        targetPlayer = targetPlayer,
                        dir = diff
                    },
                    this
                });
                this.timer = 0;
                return true;
            }
            else if (target.Get(Status.autododgeLeft) > 0)
            {
                target.Add(Status.autododgeLeft, -1);
                // Moves left until the ship's right edge sits one column before the shot. Example:
                // x 5 with 4 parts covering 5–8 and a shot at 6 give diff −3, so the ship then
                // covers 2–5.
                int diff = ray.worldX - target.x - target.parts.Count;
                c.QueueImmediate(new List<CardAction>
                {
                    new AMove
                    {
                        targetPlayer = targetPlayer,
                        dir = diff
                    },
                    this
                });
                this.timer = 0;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Highlights what will fire: each active player cannon, any midrow object at that cannon's
    /// world column, and every Jupiter drone. It then lists glossary entries for the attack's
    /// extras.
    /// </summary>
    public override List<Tooltip> GetTooltips(State s)
    {
        bool anyCannons = DoWeHaveCannonsThough(s);
        
        var tooltips = new List<Tooltip>();
        // iter walks the world columns alongside the part list, starting at the ship's x.
        var iter = s.ship.x;
        foreach (var item in s.ship.parts)
        {
            if (item.type == PType.cannon && item.active)
            {
                var combat_2 = s.route as Combat;
                if (combat_2 != null && combat_2.stuff.ContainsKey(iter))
                {
                    combat_2.stuff[iter].hilight = 2;
                }
                item.hilight = true;
            }

            iter++;
        }

        if (s.route is Combat combat)
        {
            foreach (var jupiter in combat.stuff.Values)
            {
                if (jupiter is not JupiterDrone) continue;
                jupiter.hilight = 2;
            }
        }
        
        if (piercing)
            tooltips.Add(new TTGlossary("action.attackPiercing"));
        else
            tooltips.Add(new TTGlossary("action.attack.name"));

        if (status != null)
        {
            tooltips.AddRange(StatusMeta.GetTooltips((Status)status, statusAmount));
        }

        // Stun is also shown when the player holds stun charge, matching Begin spending a charge.
        if (stunEnemy || s.ship.Get(Status.stunCharge) > 0)
        {
            tooltips.Add(new TTGlossary("action.stun"));
        }

        if (weaken)
        {
            tooltips.Add(new TTGlossary("parttrait.weak"));
        }
        if (brittle)
        {
            tooltips.Add(new TTGlossary("parttrait.brittle"));
        }
        
        if (armorize)
        {
            tooltips.Add(new TTGlossary("parttrait.armor"));
        }
        
        if (moveEnemy < 0)
        {
            tooltips.Add(new TTGlossary("action.moveLeftEnemy", Math.Abs(moveEnemy)));
        }

        if (moveEnemy > 0)
        {
            tooltips.Add(new TTGlossary("action.moveRightEnemy", moveEnemy));
        }

        // In combat, warns when DoWeHaveCannonsThough finds nothing to fire from.
        if (s.route is Combat && !anyCannons)
            tooltips.Add(new TTGlossary("action.attackFailWarning.desc"));

        return tooltips;
    }

    /// <summary>
    /// True if the player ship has any cannon part, active or not, or if any Jupiter drone exists
    /// in combat.
    /// </summary>
    private bool DoWeHaveCannonsThough(State s)
    {
        foreach (var item in s.ship.parts)
        {
            if (item.type == PType.cannon)
                return true;
        }

        if (s.route is Combat combat)
        {
            foreach (var item in combat.stuff.Values)
            {
                if (item is not JupiterDrone) continue;
                return true;
            }
        }

        return false;
    }

    // LIBRA
    private void DoLibraEffect(Combat c, Ship source)
    {
        // Temporary shield goes to the shooter's side, equal to the shooter's libra. Example: a
        // player shot with libra 2 gives the player 2 temporary shield.
        c.QueueImmediate(new AStatus
        {
            targetPlayer = !targetPlayer,
            status = Status.tempShield,
            statusAmount = source.Get(Status.libra),
        });
    }
    
    /// <summary>
    /// Cracked icons in the fail colour appear when there is nothing to fire from; piercing picks
    /// the piercing variant in both cases.
    /// </summary>
    public override Icon? GetIcon(State s)
    {
        if (DoWeHaveCannonsThough(s))
            return new Icon((piercing ? Spr.icons_piercingAttack : Spr.icons_attack), damage, Colors.redd);
        else
            return new Icon((piercing ? Spr.icons_crackedPiercingAttack : Spr.icons_crackedAttack), damage, Colors.attackFail);
    }
}
