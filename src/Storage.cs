/*
 * Resolves relative file names under a save root and reads or writes JSON through the shared
 * serializer. Any path ending in .gz is gzip-compressed or decompressed. Load throws when a file
 * is missing or unreadable, while LoadOrNew logs the error (unless told to stay silent) and
 * returns a new object. The folder delete and move calls swallow every exception.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;

public static class Storage
{
	/// <summary>
	/// The root is chosen in this order: an override location, then a relative SaveData folder in
	/// debug builds, then a folder under the user's application data whose name depends on whether
	/// the demo flag is set. The segments are joined, so SavePath("a", "b.json") resolves to
	/// root/a/b.json.
	/// </summary>
	public static string SavePath(params string[] fileName)
	{
		if (FeatureFlags.OverrideSaveLocation != null)
			return Path.Combine(FeatureFlags.OverrideSaveLocation, Path.Combine(fileName));
		if (FeatureFlags.Debug)
			return Path.Combine("SaveData", Path.Combine(fileName));
		return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), FeatureFlags.Demo == null ? "CobaltCore" : "CobaltCoreDemo", Path.Combine(fileName));
	}

	public static T Load<T>(string path, Func<string,string>? preprocessString = null) where T : new()
	{
		using var f = File.OpenRead(SavePath(path));
		// The .gz check looks at the relative path passed in, so it matches the extension Save
		// used when writing.
		var stream = path.EndsWith(".gz") ? new GZipStream(f, CompressionMode.Decompress) : (Stream)f;
		using (StreamReader sr = new StreamReader(stream))
		using (JsonTextReader reader = new JsonTextReader(sr))
			return JSONSettings.serializer.Deserialize<T>(reader);
	}

	public static T LoadOrNew<T>(string path, bool failSilently = false) where T : new()
	{
		try
		{
			return Load<T>(path);
		}
		catch (Exception e)
		{
			if (!failSilently)
				Log.Line(e);
			return new T();
		}
	}
	
	public static void Save<T>(T obj, string path)
	{
		var fullPath = SavePath(path);
		Log.Line("Writing to " + fullPath);
		var folderPath = Path.GetDirectoryName(fullPath);
		// The directory is created before opening the file so nested save paths work on first
		// write. An empty or null directory name skips creation.
		if (folderPath is { Length: > 0 } && !Directory.Exists(folderPath))
			Directory.CreateDirectory(folderPath);
		
		// FileMode.Create replaces the contents of any existing file.
		using var f = File.Open(fullPath, FileMode.Create);
		var stream = path.EndsWith(".gz") ? new GZipStream(f, CompressionMode.Compress) : (Stream)f;
		// Disposing the writer also disposes the gzip stream, which writes its trailer before the
		// outer using closes the file.
		using (StreamWriter sw = new StreamWriter(stream))
			JSONSettings.serializer.Serialize(sw, obj);
	}

	public static void Delete(string path)
	{
		File.Delete(SavePath(path));
	}

	public static void DeleteFolder(string path)
	{
		try
		{
			Directory.Delete(SavePath(path), true);
		}
		catch (Exception)
		{}
	}

	public static void MoveDirectory(string from, string to)
	{
		try
		{
			Directory.Move(SavePath(from), SavePath(to));
		}
		catch (Exception)
		{}
	}

	public static bool Exists(string path)
	{
		return File.Exists(SavePath(path));
	}
}
