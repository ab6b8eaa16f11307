/// <summary>
/// Player options stored as JSON in one file.
/// </summary>
public class Settings
{
	public string locale = "en";
	public bool rumble = true;
	public int volume = 10;
	public int sfxVolume = 10;
	public int musicVolume = 10;
	public int saveSlot;
	public bool fullscreen = true;
	public Platform? controllerIcons;
	public bool mute;
	public bool muteMusic;
	public bool reduceMotion;
	public bool noScreenshake;
	public bool highResFont;

	const string fileName = "Settings.json";

	public void Save()
	{
		Storage.Save(this, fileName);
	}

	public static Settings LoadOrNew()
	{
		Settings? settings = null;
		// Any read or parse failure is ignored. A missing file or failed load yields defaults,
		// with the locale detected only when localization is enabled.
		try { settings = Storage.Load<Settings>(fileName); } catch { }
		settings ??= new() { locale = FeatureFlags.Localization ? LocaleDetect.DetectLocale() : "en" };
		return settings;
	}
}
