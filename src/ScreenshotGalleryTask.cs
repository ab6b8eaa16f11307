/*
 * Automated pass that screenshots every eligible enemy. Make queues the enemy keys. Each frame,
 * Update speeds up time and clears shouts, tooltips and evade. Once timer passes 4, AfterRender
 * saves the current combat as a PNG named after the enemy key and calls NextEnemy. NextEnemy swaps
 * to the next enemy's home zone and starts its combat. When the queue runs out, it writes the
 * processed keys as JSON and clears the editor's reference to this task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;

public class ScreenshotGalleryTask :IScreenshotTask
{
    public Queue<string> enemyQueue;
    /// <summary>
    /// Keys in processing order. This is what reportScreenshots.json receives.
    /// </summary>
    public Queue<string> enemiesDone = new Queue<string>();
    public double timer;
    
    public static ScreenshotGalleryTask Make()
    {
        return new ScreenshotGalleryTask
        {
            enemyQueue = new Queue<string>(GetScreenshottableEnemies()),
        };
    }

    public static List<string> GetScreenshottableEnemies()
    {
        return new List<string>(
            DB.enemies.Keys.Where(k =>
            {
                // An enemy is excluded by the AIMeta omitFromScreenshots flag, or by being
                // FinaleFrienemy or SlotMachineEnemy.
                if (Mutil.GetAttr<AIMeta>(DB.enemies[k]).omitFromScreenshots)
                    return false;
                if (DB.enemies[k] == typeof(FinaleFrienemy))
                    return false;
                if (DB.enemies[k] == typeof(SlotMachineEnemy))
                    return false;
                return true;
            }).ToList()
        );
    }

    public void Update(G g)
    {
        // dt is scaled by 20 before being added to timer, so the threshold of 4 is reached after
        // 0.2 units of unscaled frame time.
        g.dt *= 20;
        timer += g.dt;
        foreach (var character in g.state.characters)
        {
            character.shout = null;   
        }
        if (g.state.route is Combat combat)
        {
            // Three combat updates per frame, on top of the scaled dt, make fights advance faster.
            combat.Update(g);
            combat.Update(g);
            combat.Update(g);
            combat.otherShip.ai.character.shout = null;
        }
        g.state.ship.Set(Status.evade, 0);
        g.tooltips.tooltips.Clear();
    }

    public void AfterRender(G g)
    {
        if (timer > 4)
        {
            if (g.state.route is Combat combat)
            {
                // The screenshot is taken before NextEnemy so that it captures the combat that
                // just ran.
                TakeEnemyScreenshot(g, combat);
                NextEnemy(g);
            }
        }
    }

    private static void TakeEnemyScreenshot(G g, Combat c)
    {
        g.mg.TakeScreenshot(
            Path.Combine("..", "epoch-tools", "public", "screenshots", $"{c.otherShip.ai.Key()}.png"),
            null);
    }

    public void NextEnemy(G g)
    {
        if (enemyQueue.TryDequeue(out string enemyKey))
        {
            enemiesDone.Enqueue(enemyKey);
            var enemyTy = DB.enemies[enemyKey];
            var meta = Mutil.GetAttr<AIMeta>(enemyTy);
            // Falls back to MapFirst when the enemy's AIMeta has no homeZone.
            g.state.map = (MapBase) Activator.CreateInstance(meta.homeZone ?? typeof(MapFirst))!;
            g.state.map.Populate(g.state, g.state.rngZone);
            ((Combat) g.state.route).EndCombat_CHEAT(g.state);
            g.state.ChangeRoute(() => Combat.Make(g.state, (AI) Activator.CreateInstance(enemyTy)!, true));
            // Resetting timer gives the new fight a full 4 units before its capture.
            timer = 0;
        }
        else
        {
            File.WriteAllText(
                    Path.Combine("..", "epoch-tools", "public", "screenshots", "reportScreenshots.json"),
                    JsonConvert.SerializeObject(enemiesDone, JSONSettings.indented)
            );
            if (g.e != null)
            {
                g.e.screenshotGalleryTask = null;
            }
        }
    }
}
