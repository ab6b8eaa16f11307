/*
 * Holds global build and runtime switches as static members. The expression-bodied properties
 * reread Debug, NX, Modded and Demo on every access. The plain fields take their values once, at
 * class initialization, and may be reassigned later.
 */
using System.IO;

public static class FeatureFlags
{
    private const uint DemoSteamAppId = 0u;
    private const uint MainSteamAppId = 0u;

    /// <summary>
    /// Only Demo equal to NextFest selects the demo id; a null Demo or any other mode gives the
    /// main id.
    /// </summary>
    public static uint SteamAppId => Demo == DemoMode.NextFest ? DemoSteamAppId : MainSteamAppId;
    public static bool Localization => true;
    public static bool EnableAnalytics => !Debug && !NX && !Modded;
    public static bool LogToFile => !Debug && !NX;
    public static bool InitSteam => !Debug;
    public static string DiscordUrl = "https://discord.gg/example-invite";
    public static string SteamStoreUrl = "https://store.steampowered.com/app/STEAM_APP_ID/Cobalt_Core/#game_area_purchase";
    public static bool Debug = false;
    public static bool NX = false;
    /// <summary>
    /// Checked once at type initialization, so a folder created afterwards is not seen.
    /// </summary>
    public static bool YouHaveSunshineSavegames = Directory.Exists(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "sunshine-heavy-industries"));
    public static bool Modded = false;

    public static bool GifMode = false;

    public static DemoMode? Demo = CCBuildVars.FORCE_DEMO_MODE;
    public static bool DemoEyecatchTimeout = false;

    public static bool FinaleButtonAccess = true;

    /// <summary>
    /// Static initializers run in textual order, so this copies NX's value at that moment and does
    /// not follow later changes to NX.
    /// </summary>
    public static bool ControllerOptions = !NX;

    public static bool Wormholes = false;

    /// <summary>
    /// makes all achievements/unlockables give you all cards for testing
    /// </summary>
    public static bool BypassUnlocks = false;
    public static string? OverrideSaveLocation = null;

    public static bool LocWithJibberish = false;
    public static bool LocWithEnglishJsonForOtherLangs = false;
    public static bool ThrowOnMissingGlyphs = false;
    public static bool ThrowOnMissingStrings = false;

    public static bool HardwareMouse = true;
    public static bool DisableTooltips = false;
}
