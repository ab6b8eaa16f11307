/*
 * Shows the save-slot picker. From it the player can load a slot, delete one by holding the
 * button, or reveal a corrupted slot's file in the operating system. Render reads slots from a
 * cached list and runs the hold-to-delete countdown. It then draws one row per slot through
 * MkSlot. OnMouseDown turns clicked UIKeys into actions. Delete only arms deleteConfirmIdx, and
 * the deletion itself happens later in Render once the timer passes DELETE_DELAY_SECS.
 * OnInputPhase lets the player back out only when a game state is already loaded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input;

public class ProfileSelect : Route, OnInputPhase, OnMouseDown
{
	public const int WIDTH = 380;

	public const int SLOT_HEIGHT = 33;

	public const int SLOT_MARGIN = 15;

	public const int HEIGHT = 129;

    /// <summary>
    /// Index of the slot whose delete button was pressed, or null when no deletion is pending.
    /// </summary>
    public int? deleteConfirmIdx;

    /// <summary>
    /// Seconds the delete button has been held, summed from g.dt while deleteConfirmIdx is set.
    /// </summary>
    public double deleteTimer;

    public const double DELETE_DELAY_SECS = 4.0;

    /// <summary>
    /// Null until the first Render. It is refilled after a deletion so the rows and the fallback
    /// slot choice see the new list.
    /// </summary>
    private List<State.SaveSlot> _slotsCache;

    public void ReloadSlotsCache()
    {
        _slotsCache = State.GetSaveSlots();
    }

    public override void Render(G g)
    {
        Draw.Fill(Colors.black);
        if (_slotsCache == null)
        {
            ReloadSlotsCache();
        }
        // Releasing both the left mouse button and gamepad A cancels the pending delete, so the
        // delete only completes if the button is held the whole time.
        if (!Input.mouseLeft && !Input.GetGpHeld(Btn.A))
        {
            deleteConfirmIdx = null;
        }
        if (deleteConfirmIdx.HasValue)
        {
            deleteTimer += g.dt;
        }
        else
        {
            deleteTimer = 0.0;
        }
        if (deleteConfirmIdx.HasValue && deleteTimer > DELETE_DELAY_SECS)
        {
            State.Delete(deleteConfirmIdx.Value);
            ReloadSlotsCache();
            // After a delete, the first non-null entry of the refreshed list becomes the selected
            // slot. If there is none, FindIndex gives -1 and the selection falls back to slot 0.
            g.settings.saveSlot = _slotsCache.FindIndex((State.SaveSlot s) => s != null);
            if (g.settings.saveSlot == -1)
            {
                g.settings.saveSlot = 0;
            }
            g.settings.Save();
            deleteConfirmIdx = null;
            deleteTimer = 0.0;
        }
        Box box = g.Push(null, new Rect(50.0, 86.0, 0.0, 0.0), null, autoFocus: false, noHoverSound: false, gamepadUntargetable: false, ReticleMode.Quad, null, null, this);
        Draw.Text(Loc.T("profileSelect.title", "SELECT PROFILE"), box.rect.x + 1.0, box.rect.y - 30.0, DB.stapler, Colors.textMain);
        for (int i = 0; i < _slotsCache.Count; i++)
        {
            // Only the slot being deleted gets a nonzero fraction. For example, after 2.0 of the
            // 4.0 seconds it gets 0.5.
            double deletePercent = ((deleteConfirmIdx.HasValue && i == deleteConfirmIdx) ? (deleteTimer / DELETE_DELAY_SECS) : 0.0);
            // Rows are placed 48 apart, which leaves 15 between the 33-high slots.
            MkSlot(new Vec(0.0, 48 * i), g, _slotsCache[i], i, deletePercent);
        }
        g.Pop();
    }
    
    public void MkSlot(Vec localV, G g, State.SaveSlot st, int n, double deletePercent)
    {
        bool isSelectedSlot = n == g.settings.saveSlot;
        // The clickable slot is 200 wide. The delete and show-file buttons sit to its right, at x
        // offsets 210 and 273.
        Rect r = new Rect(0.0, 0.0, 200.0, SLOT_HEIGHT) + localV;
        // A corrupted slot passes null where a healthy slot passes this route, and its isCorrupted
        // flag goes into the first flag argument.
        SharedArt.ButtonResult res = SharedArt.ButtonSprite(g, r, new UIKey(UK.profile_select, n), Spr.ButtonBox_tlr_main, Spr.ButtonBox_tlr_light, null, Colors.buttonBoxNormal, st.isCorrupted, false, false, st.isCorrupted ? null : this, isSelectedSlot);
        Vec at = res.v;
        if (isSelectedSlot)
        {
            Draw.Text(">", at.x - 15.0, at.y + 9.0, DB.stapler, Colors.boldPink);
        }
        // Text colour is chosen in order: a red tint for a corrupted slot, then the hover colour,
        // then plain text for an empty slot or bold for a filled one. Hovering also drops the text
        // by one pixel.
        Draw.Text(Loc.T("profileSelect.slotName", "SLOT {0}", n), at.x + 6.0, at.y + 7.0 + (double)(res.isHover ? 1 : 0), DB.thicket, st.isCorrupted ? Color.Lerp(Colors.redd, Colors.white, 0.3) : (res.isHover ? Colors.textChoiceHoverActive : ((st.state == null) ? Colors.textMain : Colors.textBold)));
        string slotSummary = (st.isCorrupted ? Loc.T("profileSelect.corruptedSave", "Couldn't load save slot!") : (st.state?.GetSlotSummary() ?? Loc.T("profileSelect.emptySlot.desc", "Empty slot")));
        Draw.Text(slotSummary, at.x + 6.0, at.y + 19.0 + (double)(res.isHover ? 1 : 0), null, st.isCorrupted ? Color.Lerp(Colors.redd, Colors.white, 0.3).fadeAlpha(0.5) : ((st.state == null) ? Colors.textMain.fadeAlpha(0.5) : Colors.textMain));
        // Empty, uncorrupted slots get no delete button.
        if (st.state != null || st.isCorrupted)
        {
            SharedArt.ButtonResult deleteButton = SharedArt.ButtonText(g, localV + new Vec(210.0, 0.0), new UIKey(UK.profile_delete, n), Loc.T("profileSelect.delete", "DELETE"), null, null, inactive: false, this);
            if (st.isCorrupted && !FeatureFlags.NX)
            {
                SharedArt.ButtonText(g, localV + new Vec(273.0, 0.0), new UIKey(UK.profile_backup, n), Loc.T("profileSelect.backupDelete", "SHOW FILE"), null, null, inactive: false, this);
            }
            string rawTimer = Loc.T("profileSelect.deleteTimer", "3... 2... 1...!");
            string timer = "";
            if (deletePercent > 0.0)
            {
                // The countdown text is revealed at 1.2 times the delete progress. At 0.5 the
                // default 15-character string shows min(0.6, 1) × 15 = 9 characters, "3... 2...".
                // The whole string is shown from about 0.83, which is near 3.3 of the 4 seconds.
                timer = Loc.T("profileSelect.deleting", "DELETING TIMELINE IN") + " " + rawTimer.Substring(0, (int)(Math.Min(deletePercent * 1.2, 1.0) * (double)rawTimer.Length));
            }
            Draw.Text(timer, deleteButton.v.x + 1.0, deleteButton.v.y + 27.0, null, Color.Lerp(Colors.redd, Colors.white, 0.3));
        }
    }
    
    /// <summary>
    /// The three key kinds are checked one after another, and each match plays a click sound before
    /// acting.
    /// </summary>
    public void OnMouseDown(G g, Box b)
    {
        int? num = b.key?.ValueFor(UK.profile_select);
        if (num.HasValue)
        {
            int n2 = num.Value;
            Audio.Play(FSPRO.Event.Click);
            SelectSlot(g, n2);
        }
        int? num2 = b.key?.ValueFor(UK.profile_delete);
        if (num2.HasValue)
        {
            int n3 = num2.Value;
            Audio.Play(FSPRO.Event.Click);
            // Only starts the countdown; Render does the deletion while the button stays held.
            deleteConfirmIdx = n3;
        }
        int? num3 = b.key?.ValueFor(UK.profile_backup);
        if (num3.HasValue)
        {
            int backupIdx = num3.Value;
            Audio.Play(FSPRO.Event.Click);
            ShowSaveSlotInOS(backupIdx);
        }
    }

    /// <summary>
    /// Does nothing when FeatureFlags.NX is set. Otherwise it picks a file-manager command by OS:
    /// "open -R" on macOS, xdg-open on Linux, and explorer /select on anything else.
    /// </summary>
    private void ShowSaveSlotInOS(int backupIdx)
    {
        if (FeatureFlags.NX)
        {
            return;
        }
        string slotPath = Storage.SavePath(State.GetSlotPath(backupIdx));
        try
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                Process.Start("open", new[] { "-R", slotPath });
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                Process.Start("xdg-open", new[] { slotPath });
            }
            else
            {
                Process.Start("explorer.exe", "/select,\"" + slotPath + "\"");
            }
        }
        catch (Exception e)
        {
            // A failure to start the process is logged and swallowed, so the menu keeps running.
            Log.Line("Failed to open file in os: " + e);
        }
    }

    /// <summary>
    /// Stores and saves the chosen index first. It then calls PFX.ClearAll, loads or creates that
    /// slot's state, runs the achievement check on it, saves it if SaveIfRelease does so, and
    /// finally switches the meta route to the main menu.
    /// </summary>
    public static void SelectSlot(G g, int slotIdx)
    {
        g.settings.saveSlot = slotIdx;
        g.settings.Save();
        PFX.ClearAll();
        g.state = State.LoadOrNew(g.settings.saveSlot);
        Cheevos.CheckOnLoad(g.state);
        g.state.SaveIfRelease();
        g.metaRoute = new MainMenu();
    }

    public void OnInputPhase(G g, Box b)
    {
        if (Input.GetGpDown(Btn.B, consume: true) || Input.GetKeyDown(Keys.Escape, consume: true))
        {
            // The back input is consumed even when no state is loaded. In that case the picker
            // stays open, because there is nothing to return to.
            if (g.state != null)
            {
                g.CloseRoute(this);
            }
        }
    }
}
