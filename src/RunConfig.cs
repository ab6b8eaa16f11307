/*
 * Holds the player's choices for starting a run: difficulty, hard mode, ship key and crew decks.
 * IsValid checks that exactly three crew decks are chosen and that the selected ship is unlocked.
 * Difficulty is always clamped between 1 and the cap from GetCurrentMax. CycleShip and SetShipIdx
 * both rebuild the ordered starter-ship list through GetSelectionState and then store the key they
 * land on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class RunConfig
{
    public int difficulty = 1;
    public bool hardmode;
    public string selectedShip = "artemis";
    public HashSet<Deck> selectedChars = new HashSet<Deck>();
    public int maxSelectableDifficulty;

    public void SetDifficulty(int x)
    {
        // For example, with a cap of 2, SetDifficulty(5) stores 2 and SetDifficulty(0) stores 1.
        difficulty = Mutil.Clamp(x, 1, GetCurrentMax());
    }

    public bool IsValid(G g)
    {
        if (selectedChars.Count != 3) return false;
        if (!g.state.storyVars.GetUnlockedShips().Contains(selectedShip)) return false;
        return true;
    }

    public int GetCurrentMax()
    {
        if(FeatureFlags.BypassUnlocks)
            return 3;
        // A maxSelectableDifficulty of 0 or 1 gives a cap of 1, 2 gives 2, and anything above 3
        // gives 3.
        return Math.Min(3, maxSelectableDifficulty > 1 ? maxSelectableDifficulty : 1);
    }


    public (List<KeyValuePair<string, StarterShip>>, StarterShip, int) GetSelectionState()
    {
        var shipsToChoose = StarterShip.ships;
        if (!FeatureFlags.Debug)
        {//Filter out the testos, schmoots, and scooties
            foreach (var kvp in shipsToChoose)
            {
                if (kvp.Value.ship.key == "testo" ||
                    kvp.Value.ship.key == "terminus" ||
                    kvp.Value.ship.key == "scoots")
                {
                    shipsToChoose.Remove(kvp.Key);
                }
            }
        }
        var ships = shipsToChoose.ToList();
        var startingShip = shipsToChoose[selectedShip];
        var current = ships.FindIndex(kv => kv.Key == selectedShip);
        return (ships, startingShip, current);
    }

    public void CycleShip(int dir)
    {
        var (ships, _, current) = GetSelectionState();
        // The modulo by the ship count keeps the new position inside the list. For example, with 4
        // ships, index 3 and dir +1 give index 0.
        var npos = Mutil.Mod(current + dir, ships.Count);
        this.selectedShip = ships[npos].Key;
    }

    public void SetShipIdx(int idx)
    {
        var (ships, _, current) = GetSelectionState();
        // An out-of-range index snaps to the nearest end of the list instead of wrapping around.
        var npos = Mutil.Clamp(idx, 0, ships.Count - 1);
        this.selectedShip = ships[npos].Key;
    }
}
