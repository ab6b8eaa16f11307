/*
 * Starts the program. Command-line flags are read first and the savegame location is migrated.
 * Then crash reporting and logging are set up in nested using blocks, so both stay active for the
 * whole run and are disposed in reverse order when the game exits. In debug builds a watcher
 * reloads the current locale whenever a locale JSON file changes. Steam start-up failures are only
 * logged. Outside debug builds, a crash during the game loop is logged and reported instead of
 * propagating.
 */
using Sentry;
using System.Linq;
using System.Net.Http;
using System.IO;

public static class Program
{
	private static FileSystemWatcher? locFileWatcher;

	[System.STAThread]
	private static int Main(string[] args)
	{
		ApplyArgs(args);
		Migrate.MigrateSavegameLocation();
		using (SentrySdk.Init(GetSentryOptions()))
		{
			using (Log.Init(FeatureFlags.LogToFile))
			{
				if (FeatureFlags.Debug)
				{
					SetupLocFileWatcher();
				}
				Analytics.LogStateless("sessionStart", new
				{
					gameVersion = "1.0.0"
				});
				TryInitSteam();
				RunGame();
				return 0;
			}
		}
	}

	private static void RunGame()
	{
		using MG mg = new MG();
		if (FeatureFlags.Debug)
		{
			// In debug builds exceptions are left uncaught so that they reach the debugger.
			mg.Run();
		}
		else
		{
			try
			{
				mg.Run();
			}
			catch (System.Exception ex)
			{
				Log.Line("!!! Oh snap, the game crashed because of this next exception !!!");
				Log.Line(ex);
				SentrySdk.CaptureException(ex);
			}
		}
		Log.Line("Game is shutting down. Bye!");
	}

	private static void ApplyArgs(string[] args)
	{
		System.Collections.Generic.HashSet<string> args2 = args.ToHashSet();
		// When FeatureFlags.Demo already has a value, all three flags are ignored.
		if (!FeatureFlags.Demo.HasValue)
		{
			if (args2.Contains("--debug"))
			{
				FeatureFlags.Debug = true;
			}
			if (args2.Contains("--demo"))
			{
				FeatureFlags.Demo = DemoMode.PAX;
			}
			if (args2.Contains("--unlock"))
			{
				FeatureFlags.BypassUnlocks = true;
			}
		}
	}

	private static void TryInitSteam()
	{
		if (!FeatureFlags.InitSteam)
		{
			return;
		}
		try
		{
			Steamworks.SteamClient.Init(FeatureFlags.SteamAppId, asyncCallbacks: true);
		}
		catch (System.Exception arg)
		{
			Log.Line(arg);
		}
	}

	private static System.Action<SentryOptions> GetSentryOptions()
	{
		return delegate(SentryOptions o)
		{
			o.Dsn = "https://SENTRY_PUBLIC_KEY@sentry.example/0";
			o.Debug = false;
			o.TracesSampleRate = 1.0;
			o.IsGlobalModeEnabled = true;
			o.Release = "1.0.0";
			o.Environment = (FeatureFlags.Debug ? "debug" : "production");
			// HttpRequestException is excluded from crash reports.
			o.AddExceptionFilterForType<HttpRequestException>();
			o.SetBeforeSend(delegate(SentryEvent e)
			{
				// Returning null drops the event, so nothing is sent while analytics are disabled.
				if (!FeatureFlags.EnableAnalytics)
				{
					return null;
				}
				return e;
			});
		};
	}

	public static void SetupLocFileWatcher()
	{
		void OnChanged(object source, FileSystemEventArgs e)
		{
			Log.Line($"[WATCHER] File: {e.FullPath} {e.ChangeType}");
			// Any change under Data/locales reloads whichever locale is active, with the same
			// high-resolution font setting. Nothing happens before a locale has been set.
			if (DB.currentLocale != null)
			{
				DB.SetLocale(DB.currentLocale.locale, DB.currentLocale.isHighRes);
			}
		}
		locFileWatcher = new FileSystemWatcher
		{
			Path = System.IO.Path.Combine("Data", "locales"),
			Filter = "*.json",
			NotifyFilter = (NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess | NotifyFilters.CreationTime | NotifyFilters.Security)
		};
		locFileWatcher.Changed += OnChanged;
		locFileWatcher.Created += OnChanged;
		locFileWatcher.Deleted += OnChanged;
		locFileWatcher.Renamed += OnChanged;
		Log.Line("Watching locale files for update");
		locFileWatcher.EnableRaisingEvents = true;
	}
}
