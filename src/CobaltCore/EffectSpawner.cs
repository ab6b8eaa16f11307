/*
 * Spawns the visual and audio feedback for combat hits and for an overheating ship. The two hit
 * methods read where the ray went from RaycastResult and what the hit did from DamageDone. They
 * then add FX objects to the combat's fx list, emit particle bursts and play sound events. Both
 * hit methods return at once unless the current route is a Combat. Cannon plays at most one sound
 * event, while NonCannonHit can play two. ShipOverheating only feeds the shared PFX particle
 * systems and does not need a combat.
 */
using FMOD;

namespace CobaltCore
{
    public static class EffectSpawner
    {
        public static void Cannon(G g, bool targetPlayer, RaycastResult ray, DamageDone dmg, bool isBeam)
        {
            if (g.state.route is not Combat combat) return;

            // FxPositions.Cannon receives the firing side (!targetPlayer), while DroneCannon
            // receives targetPlayer as passed.
            var start = ray.fromDrone ? FxPositions.DroneCannon(ray.worldX, targetPlayer) : FxPositions.Cannon(ray.worldX, !targetPlayer);
            Vec end;
            // The end point is picked in priority order: miss, then drone, then hull, then shield.
            // A ray that hit both a drone and the ship therefore ends at the drone.
            if (!ray.hitDrone && !ray.hitShip)
            {
                end = FxPositions.Miss(ray.worldX, targetPlayer);
            }
            else if (ray.hitDrone)
            {
                end = FxPositions.Drone(ray.worldX);
            }
            else if (dmg.hitHull)
            {
                end = FxPositions.Hull(ray.worldX, targetPlayer);
            }
            else
            {
                end = FxPositions.Shield(ray.worldX, targetPlayer);
            }
            
            Rect beamRect = Rect.FromPoints(start, end);
            
            combat.fx.Add(new CannonBeam { rect = beamRect });
            ParticleBursts.CannonTrail(beamRect);
            
            GUID? evt = null;
            
            if (!isBeam)
            {
                // hull impact sparks
                if (ray.hitShip)
                {
                    // Sparks go at the beam rect's y2 edge when the player is targeted, and at its
                    // y edge otherwise.
                    Vec impactPos = new Vec(beamRect.x, targetPlayer ? beamRect.y2 : beamRect.y);
                    ParticleBursts.HullImpact(g, impactPos, targetPlayer, !ray.hitDrone, ray.fromDrone);
                }
                
                // shield impact sparks
                if (dmg.hitShield && !dmg.hitHull)
                {
                    combat.fx.Add(new ShieldHit { pos = FxPositions.Shield(ray.worldX, targetPlayer) });
                    ParticleBursts.ShieldImpact(g, FxPositions.Shield(ray.worldX, targetPlayer), targetPlayer);
                }
                
                // shield pop
                if (dmg.poppedShield)
                {
                    combat.fx.Add(new ShieldPop { pos = FxPositions.Shield(ray.worldX, targetPlayer) });
                }

                // The second chain overrides the first. A popped shield that also took hull damage
                // plays the hull sound, and a drone hit without hull damage plays the drone sound.
                // A ship hit with no shield or hull effect leaves evt null, so no sound plays.
                if (dmg.poppedShield) evt = FSPRO.Event.Hits_ShieldPop;
                else if (dmg.hitShield) evt = FSPRO.Event.Hits_ShieldHit;
                if (!ray.hitDrone && !ray.hitShip) evt = FSPRO.Event.Hits_Miss;
                else if (dmg.hitHull) evt = targetPlayer ? FSPRO.Event.Hits_HitHurt : FSPRO.Event.Hits_OutgoingHit;
                else if (ray.hitDrone) evt = FSPRO.Event.Hits_HitDrone;
            }
            else if (!ray.hitDrone && !ray.hitShip)
            {
                evt = FSPRO.Event.Hits_BeamMiss;
            }
            else
            {
                evt = FSPRO.Event.Hits_BeamHit;
            }

            if (evt != null) Audio.Play(evt);
        }
        
        public static void NonCannonHit(G g, bool targetPlayer, RaycastResult ray, DamageDone dmg)
        {
            if (g.state.route is not Combat combat) return;

            // Unlike Cannon, this method always plays hull sparks: at the hull point on a hull
            // hit, and at the shield point otherwise.
            Vec pos = dmg.hitHull ? FxPositions.Hull(ray.worldX, targetPlayer) : FxPositions.Shield(ray.worldX, targetPlayer);
            
            // hull impact sparks
            ParticleBursts.HullImpact(g, pos, targetPlayer, false, false);
            
            // shield impact sparks
            if (dmg.hitShield && !dmg.hitHull)
            {
                combat.fx.Add(new ShieldHit { pos = FxPositions.Shield(ray.worldX, targetPlayer) });
                ParticleBursts.ShieldImpact(g, FxPositions.Shield(ray.worldX, targetPlayer), targetPlayer);
            }
            
            // shield pop
            if (dmg.poppedShield)
            {
                combat.fx.Add(new ShieldPop { pos = FxPositions.Shield(ray.worldX, targetPlayer) });
            }
            
            // These two checks are independent, so a hit that affected both shield and hull plays
            // a shield sound and a hull sound.
            if (dmg.poppedShield) Audio.Play(FSPRO.Event.Hits_ShieldPop);
            else if (dmg.hitShield) Audio.Play(FSPRO.Event.Hits_ShieldHit);
            if (dmg.hitHull) Audio.Play(targetPlayer ? FSPRO.Event.Hits_HitHurt : FSPRO.Event.Hits_OutgoingHit);
        }
        
        public static void ShipOverheating(G g, Rect shipRect)
        {
            // Ten sparks are placed within shipRect at random x and y draws.
            for (var i = 0; i < 10; i++)
            {
                PFX.combatSparks.MakeSparkBounds(shipRect, x: Mutil.NextRand(), y: Mutil.NextRand(), 0);
            }

            for (var i = 0; i < 20; i++)
            {
                // Each puff starts at shipRect's corner plus random shares of its width and
                // height. All puffs share dragVel (0, -10) with dragCoef 1.
                var size = 3 + Mutil.NextRand() * 8;
                var pos = new Vec(shipRect.x, shipRect.y) + new Vec(shipRect.w * Mutil.NextRand(), shipRect.h * Mutil.NextRand());
                PFX.combatAlpha.Add(new Particle
                {
                    pos = pos, 
                    lifetime = 2 * Mutil.NextRand(), 
                    size = size, 
                    color = new Color(1, 1, 1, 0.2), 
                    dragCoef = 1, 
                    dragVel = new Vec(0, -10)
                });
            }

            for (var i = 0; i < 3; i++)
            {
                // Three explosion particles follow, sized 3 plus up to 3 times a random draw. They
                // use the same placement and drag as the puffs, but no explicit color.
                var size = 3 + Mutil.NextRand() * 3;
                var pos = new Vec(shipRect.x, shipRect.y) + new Vec(shipRect.w * Mutil.NextRand(), shipRect.h * Mutil.NextRand());
                PFX.combatExplosion.Add(new Particle
                {
                    pos = pos, 
                    lifetime = 2 * Mutil.NextRand(), 
                    size = size, 
                    dragCoef = 1, 
                    dragVel = new Vec(0, -10)
                });
            }
        }
    }
}
