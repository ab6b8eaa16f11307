/*
 * Wraps FMOD Studio for the game: the constructor creates and initializes the studio system and
 * loads the banks, and most other calls return early until that load has succeeded. Sounds are
 * played by GUID or by event path, and a failed event lookup is remembered so it is not retried.
 * Instances started without release are kept one per GUID in eventInstances. Instances from Auto
 * live only while Auto keeps being called between Update calls. Music is one instance per song,
 * restarted only when the song GUID changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using FMOD;
using FMOD.Studio;
using FSPRO;
using RESULT = FMOD.RESULT;

public class Audio {
	public FMOD.Studio.System fmodStudioSystem;
	public static Audio? inst;
	private readonly HashSet<GUID> missingEvents = new();
	public Dictionary<GUID, EventInstance> eventInstances = new();
	public Dictionary<GUID, EventInstance> autoSingletons = new();
	public HashSet<GUID> singletonsToStop = new();

	private const int RTLD_NOW = 2;
	private const int RTLD_GLOBAL = 8;

	public Audio() {
		if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX)) {
			Console.Out.WriteLine("Loading FMOD libraries for osx");
			// The native libraries are loaded from the app directory with global symbol
			// visibility, so that the FMOD bindings can resolve them when the studio system is
			// created below.
			string? dir = Path.GetDirectoryName(AppContext.BaseDirectory);
			if (dir != null) {
				dlopen(Path.Combine(dir, "libfmod.dylib"), RTLD_NOW | RTLD_GLOBAL);
				dlopen(Path.Combine(dir, "libfmodstudio.dylib"), RTLD_NOW | RTLD_GLOBAL);
			}
			else throw new Exception("couldn't load fmod on osx! We don't ship on osx so this i just for kim's laptop lol");
		}

		Log.Line("FMOD - create: " + FMOD.Studio.System.create(out fmodStudioSystem));
		Log.Line("FMOD - getCoreSystem: " + fmodStudioSystem.getCoreSystem(out FMOD.System fmodLowSystem));
		uint bufferLen = 512;
		int numBuffers = 4;
		// With 512 x 4 the log shows 2048 / 44.1, about 46ms.
		Log.Line($"FMOD - desired buffer params: {bufferLen} x {numBuffers} = ~{bufferLen * numBuffers / 44.1:n0}ms");
		Log.Line("FMOD - setDSPBufferSize: " + fmodLowSystem.setDSPBufferSize(bufferLen, numBuffers));
		// Up to 128 virtual channels; live update is only enabled when FeatureFlags.Debug is set.
		Log.Line("FMOD - initialize: " + fmodStudioSystem.initialize(128, FeatureFlags.Debug ? FMOD.Studio.INITFLAGS.LIVEUPDATE : FMOD.Studio.INITFLAGS.NORMAL, FMOD.INITFLAGS.NORMAL, IntPtr.Zero));
		LoadBanks();
	}

	[DllImport("libdl.dylib")]
	private static extern nint dlopen(string fileName, int flags);

	private bool didLoadBanks;

	/// <summary>
	/// The bank directory comes from the text of a ".fmod" file if it can be read, otherwise
	/// "Data/FmodBank". Any failed bank load throws through Catch, so didLoadBanks is not set on
	/// that call.
	/// </summary>
	public void LoadBanks() {
		string fileBankPath = "Data/FmodBank";
		try {
			fileBankPath = File.ReadAllText(".fmod");
		}
		catch {
		}

		try {
			Log.Line("Loading banks, using fmod path: " + fileBankPath);
			// Unloading first lets this method be called again to reload banks without loading
			// them twice.
			fmodStudioSystem.unloadAll();
			string masterBank = fileBankPath + "/Master.bank";
			string masterStringsBank = fileBankPath + "/Master.strings.bank";
			Log.Line("Looking for fmod bank at: " + masterBank);
			Log.Line("Looking for fmod bank at: " + masterStringsBank);
			Catch(fmodStudioSystem.loadBankFile(masterBank, LOAD_BANK_FLAGS.NORMAL, out _));
			Catch(fmodStudioSystem.loadBankFile(masterStringsBank, LOAD_BANK_FLAGS.NORMAL, out _));
			didLoadBanks = true;
		}
		catch (Exception e) {
			Log.Line("Couldn't load FMOD banks!");
			Log.Line(e);
		}
	}

	private static byte[] StreamToBytes(Stream stream) {
		using var ms = new MemoryStream();
		stream.CopyTo(ms);
		return ms.ToArray();
	}

	/// <summary>
	/// Order matters: first stop the singletons marked on the previous call, then mark every live
	/// one again. An instance started by Auto survives one full interval, and is faded out on the
	/// following Update unless Auto was called for it in between.
	/// </summary>
	public void Update() {
		foreach (GUID guid in singletonsToStop)
			StopEventSingleton(guid);
		singletonsToStop.Clear();
		foreach (var v in autoSingletons) {
			singletonsToStop.Add(v.Key);
		}
		fmodStudioSystem.update();
	}

	public void Unload() {
		fmodStudioSystem.release();
	}

	public void SetVolume(bool mute, bool muteMusic, float volume, float sfxVolume, float musicVolume) {
		if (!didLoadBanks)
			return;
		try {
			// A failed bus lookup throws, so the buses after it keep their old settings; the Sfx
			// bus gets a volume but no mute.
			Catch(fmodStudioSystem.getBus("bus:/", out Bus bus0));
			bus0.setMute(mute);
			bus0.setVolume(volume);

			Catch(fmodStudioSystem.getBus("bus:/Music", out Bus bus1));
			bus1.setMute(muteMusic);
			bus1.setVolume(musicVolume);

			Catch(fmodStudioSystem.getBus("bus:/Sfx", out Bus bus2));
			bus2.setVolume(sfxVolume);
		}
		catch (Exception e) {
			Log.Line(e);
		}
	}

	/// <summary>
	/// A null result counts as success, so calls through a null instance, such as
	/// songInst?.start(), pass.
	/// </summary>
	public static void Catch(RESULT? res) {
		if (res != null && res != RESULT.OK) {
			throw new Exception("FMOD ERROR: " + res);
		}
	}

	public EventInstance? GetEventInst(GUID path) {
		if (!missingEvents.Contains(path)) {
			try {
				Catch(fmodStudioSystem.getEventByID(path, out EventDescription ev));
				Catch(ev.createInstance(out EventInstance einst));
				return einst;
			}
			catch (Exception e) {
				// Later requests for this GUID return null at once, without another lookup or log
				// line.
				missingEvents.Add(path);
				Log.Line("Couldn't load FMOD event: " + path);
				Log.Line(e);
			}
		}

		return null;
	}

	public GUID? GetGuid(string path) {
		if (fmodStudioSystem.lookupID(path, out var g) == RESULT.OK)
			return g;
		return null;
	}

	public static EventInstance? Play(GUID? maybeId, bool release = true)
		=> inst?.PlayEvent(maybeId, release);

	public static EventInstance? Play(string path, bool release = true)
		=> inst?.PlayEvent(inst?.GetGuid("event:/" + path), release);

	private EventInstance? PlayEvent(GUID? maybeId, bool release = true) {
		if (!didLoadBanks)
			return null;

		if (maybeId is { } id) {
			if (GetEventInst(id) is { } inst) {
				Catch(inst.start());
				// A released instance is freed by FMOD once it stops, so nothing here keeps it. An
				// unreleased one replaces any earlier instance for the same GUID, which is stopped
				// at once, and is returned to the caller.
				if (release) {
					Catch(inst.release());
				}
				else {
					if (eventInstances.TryGetValue(id, out var old)) {
						old.stop(STOP_MODE.IMMEDIATE);
						old.release();
						eventInstances.Remove(id);
					}
					return eventInstances[id] = inst;
				}
			}
		}

		return null;
	}

	private void StopEventSingleton(GUID? maybeGuid) {
		if (!didLoadBanks)
			return;

		if (maybeGuid is { } id) {
			if (autoSingletons.TryGetValue(id, out var inst)) {
				inst.stop(STOP_MODE.ALLOWFADEOUT);
				inst.release();
				autoSingletons.Remove(id);
			}
		}
	}

	private GUID? currentSong = null;
	private EventInstance? songInst = null;

	public void PlaySong(GUID id, MusicState ms, double volume = 1.0, bool ignoreSeekSpeed = false, bool noTransition = false) {
		if (!didLoadBanks) return;
		// Only a new GUID restarts playback; the old song fades out. The parameters below are
		// applied on every call.
		if (currentSong == null || currentSong != id) {
			currentSong = id;
			songInst?.stop(STOP_MODE.ALLOWFADEOUT);
			songInst?.release();
			songInst = null;
			songInst = GetEventInst(id);
			Catch(songInst?.start());
		}

		songInst?.setVolume((float)volume);
		songInst?.setParameterByName("Combat", (float)ms.combat, ignoreSeekSpeed);
		songInst?.setParameterByName("NoTransition", noTransition ? 1 : 0);
		songInst?.setParameterByName("Scene", (int)ms.scene);
		songInst?.setParameterByName("SceneLayer", (int)ms.sceneLayer);
		songInst?.setParameterByName("MenuLowPass", (int)ms.menuLowPass);
	}

	public void UpdateAmbience(double volume) {
	}

	/// <summary>
	/// Returns the running instance if there is one and clears its stop mark; otherwise starts a
	/// new one and registers it for the Update stop cycle.
	/// </summary>
	public static EventInstance? Auto(GUID guid) {
		if (inst == null) return null;
		if (inst.autoSingletons.TryGetValue(guid, out var instance)) {
			inst.singletonsToStop.Remove(guid);
			return instance;
		}

		if (inst.GetEventInst(guid) is { } _inst) {
			Catch(_inst.start());
			inst.autoSingletons.Add(guid, _inst);
			return _inst;
		}

		return null;
	}
}
