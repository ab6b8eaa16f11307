/*
 * ImGui panel for previewing backgrounds. It filters DB.backgrounds by a case-insensitive search,
 * sorts by key, and instantiates the chosen entry on click or Enter. The result either replaces
 * the current combat's bg or becomes a JustBackground route. The checkboxes set that route's
 * movement flags on every call while it is shown. The panel state is held in static fields, so it
 * persists from one call to the next.
 */
using System;
using System.Linq;
using System.Numerics;
using ImGuiNET;

public static class ViewBg
{
    static string search = "";

    /// <summary>
    /// An index into the filtered, sorted list, not a key. After the filter changes it can point
    /// past the end.
    /// </summary>
    static int cursorPos = 0;
    
    static bool xMovement = false;
    static bool yMovement = false;

    static bool justChangeTheCombatBG = false;

    public static void PanelViewBg(G g)
    {
        void selectBackground(string name)
        {
            BG bg = (BG)Activator.CreateInstance(DB.backgrounds[name]);
            // If the box is ticked but the route is not a Combat, the new background is discarded
            // and the route stays as it is.
            if (justChangeTheCombatBG)
            {
                if (g.state.route is Combat combat)
                {
                    combat.bg = bg;
                    return;   
                }
            }
            else 
            {
                g.state.ChangeRoute_CHEAT(() =>
                {
                    return new JustBackground()
                    {
                        bg = bg,
                    };
                });
            }
        }
        
        ImGui.SetNextWindowSizeConstraints(new Vector2(250, 400), new Vector2(5000, 5000));
        ImGui.Checkbox("X Movement", ref xMovement);
        ImGui.Checkbox("Y Movement", ref yMovement);
        ImGui.Checkbox("Just change current combat BG?", ref justChangeTheCombatBG);
        // Rebuilt on every call from the current search text, sorted by key.
        var orderedBackgroundsSearch = DB.backgrounds
            .Where(c => c.Key.ToLower().Contains(search.ToLower()))
            .OrderBy(c => c.Key)
            .ToList();
        if (ImGui.InputText("Search", ref search, 255u, ImGuiInputTextFlags.AutoSelectAll | ImGuiInputTextFlags.EnterReturnsTrue) && orderedBackgroundsSearch.Count != 0)
        {
            // Clamps cursorPos to the list. For example, cursorPos 5 with 3 matches picks index 2.
            var selected = orderedBackgroundsSearch.ElementAt(Math.Min(cursorPos, orderedBackgroundsSearch.Count - 1));
            selectBackground(selected.Key);
        }

        if (g.state.route is JustBackground justBackground)
        {
            // Copied on every call, so toggling a checkbox affects the shown background
            // immediately.
            justBackground.xMovement = xMovement;
            justBackground.yMovement = yMovement;
        }

        if (ImGui.BeginListBox("Backgrounds", ImGui.GetContentRegionAvail()))
        {
            for (int i = 0; i < orderedBackgroundsSearch.Count; i++)
            {
                ImGui.Selectable(orderedBackgroundsSearch[i].Key, i == cursorPos);
                if (ImGui.IsItemClicked())
                {
                    // Clicking moves the highlight and selects the entry. Enter in the search box
                    // then reuses this index.
                    cursorPos = i;
                    var selected = orderedBackgroundsSearch.ElementAt(cursorPos);
                    selectBackground(selected.Key);
                }
            }

            ImGui.EndListBox();
        }
    }
}
