/*
 * Sends the game's current phase to Steam rich presence. Update picks a status token: main menu
 * when a meta route is open, new-run or dead when the hull is gone, and mid-run otherwise. Mid-run
 * also sends the map name and jump number. TrySet keeps a per-key cache so repeated identical
 * values are not sent again, and it absorbs any exception after logging the first one.
 */
using Steamworks;
using System;
using System.Collections.Generic;

public static class RichPresence
{
    public const string GAME_STATUS_KEY = "steam_display";

    static readonly Dictionary<string, string> cache = new();
    static bool loggedBadPresenceYet = false;
    public static void Update(G g)
    {
        if(g.metaRoute != null){
            TrySet(GAME_STATUS_KEY, "#MainMenu");
        }
        else if(g.state != null){
            var state = g.state;
            // Zero hull is checked before the route, so the new-run screen is recognised only
            // while the old ship's hull is still at or below zero.
            if(state.ship.hull <= 0){
                if(state.route is NewRunOptions nro){
                    TrySet(GAME_STATUS_KEY, "#NewRun");
                }
                else{
                    TrySet(GAME_STATUS_KEY, "#Dead");
                }
            }
            else{
                TrySet(GAME_STATUS_KEY, "#MidRun");
                TrySet("map", g.state.map.GetLocName());
                // The jump number is the current location's y plus one, so y = 0 is shown as jump
                // 1.
                TrySet("jump", DB.IntStringCache((int)state.map.currentLocation.y + 1));
            }
        }
    }

    public static void TrySet(string key, string value)
    {
        try
        {
            // A key is sent only when it is new or its value differs from the cached one. The
            // cache is written before the Steam client check, so a value cached while Steam is not
            // logged on is not sent later unless it changes.
            if (!cache.ContainsKey(key) || cache[key] != value)
            {
                cache[key] = value;
                if (SteamClient.IsValid && SteamClient.IsLoggedOn)
                {
                    SteamFriends.SetRichPresence(key, value);
                }
            }
            //else already set this, nothing to see here
        }
        catch (Exception e)
        {
            // Only the first exception in the process is logged; every later failure is silently
            // dropped.
            if (!loggedBadPresenceYet)
            {
                loggedBadPresenceYet = true;
                Log.Line(e);
            }
            //Any exceptions just mean it failed to send, nothing to worry about, probably
        }
    }
}
