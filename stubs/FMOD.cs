// Stand-in for the FMOD sound engine (FMOD core and FMOD.Studio): only the members the game calls.
// No sound is played. No bank file ships, so loadBankFile answers ERR_FILE_NOTFOUND as the engine
// would, and Audio's "Couldn't load FMOD banks" path keeps playback off.
namespace FMOD
{
	public struct GUID : IEquatable<GUID>
	{
		public int Data1, Data2, Data3, Data4;

		public bool Equals(GUID o) => Data1 == o.Data1 && Data2 == o.Data2 && Data3 == o.Data3 && Data4 == o.Data4;
		public override bool Equals(object? obj) => obj is GUID g && Equals(g);
		public override int GetHashCode() => HashCode.Combine(Data1, Data2, Data3, Data4);
		public static bool operator ==(GUID a, GUID b) => a.Equals(b);
		public static bool operator !=(GUID a, GUID b) => !a.Equals(b);
		public override string ToString() => $"{Data1:x8}-{Data2:x8}-{Data3:x8}-{Data4:x8}";
	}

	public enum RESULT
	{
		OK,
		ERR_FILE_NOTFOUND,
		ERR_EVENT_NOTFOUND,
		ERR_INVALID_HANDLE,
	}

	[Flags]
	public enum INITFLAGS : uint
	{
		NORMAL = 0,
	}

	public static class Memory
	{
		public static RESULT GetStats(out int currentalloced, out int maxalloced, bool blocking = true)
		{
			currentalloced = maxalloced = 0;
			return RESULT.OK;
		}
	}

	public struct System
	{
		public RESULT setDSPBufferSize(uint bufferlength, int numbuffers) => RESULT.OK;
	}
}

namespace FMOD.Studio
{
	[Flags]
	public enum INITFLAGS : uint
	{
		NORMAL = 0,
		LIVEUPDATE = 1,
	}

	[Flags]
	public enum LOAD_BANK_FLAGS : uint
	{
		NORMAL = 0,
	}

	public enum STOP_MODE
	{
		ALLOWFADEOUT,
		IMMEDIATE,
	}

	public struct Bank { }

	public struct Bus
	{
		public RESULT setMute(bool mute) => RESULT.OK;
		public RESULT setVolume(float volume) => RESULT.OK;
	}

	public struct EventDescription
	{
		public RESULT createInstance(out EventInstance instance)
		{
			instance = default;
			return RESULT.ERR_INVALID_HANDLE;
		}
	}

	public struct EventInstance
	{
		public RESULT start() => RESULT.OK;
		public RESULT stop(STOP_MODE mode) => RESULT.OK;
		public RESULT release() => RESULT.OK;
		public RESULT setVolume(float volume) => RESULT.OK;
		public RESULT setParameterByName(string name, float value, bool ignoreseekspeed = false) => RESULT.OK;
	}

	/// <summary>The studio system: creates and updates fine, but holds no banks, buses or events.</summary>
	public struct System
	{
		public static RESULT create(out System system)
		{
			system = default;
			return RESULT.OK;
		}

		public RESULT getCoreSystem(out FMOD.System coresystem)
		{
			coresystem = default;
			return RESULT.OK;
		}

		public RESULT initialize(int maxchannels, INITFLAGS studioflags, FMOD.INITFLAGS flags, IntPtr extradriverdata) => RESULT.OK;

		public RESULT loadBankFile(string filename, LOAD_BANK_FLAGS flags, out Bank bank)
		{
			bank = default;
			// No bank ships; an existing file still cannot be played by this stand-in.
			return File.Exists(filename) ? RESULT.ERR_INVALID_HANDLE : RESULT.ERR_FILE_NOTFOUND;
		}

		public RESULT unloadAll() => RESULT.OK;

		public RESULT getBus(string path, out Bus bus)
		{
			bus = default;
			return RESULT.ERR_EVENT_NOTFOUND;
		}

		public RESULT getEventByID(GUID id, out EventDescription ev)
		{
			ev = default;
			return RESULT.ERR_EVENT_NOTFOUND;
		}

		public RESULT lookupID(string path, out GUID id)
		{
			id = default;
			return RESULT.ERR_EVENT_NOTFOUND;
		}

		public RESULT update() => RESULT.OK;
		public RESULT release() => RESULT.OK;
	}
}
