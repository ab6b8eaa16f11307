/*
 * Turns gameplay events into JSON records, writes each one to the local log, and posts it to the
 * remote logs endpoint when analytics are enabled. Log adds the save id, run id, a per-run packet
 * index and the environment, and sends nothing if the state has no slot. LogStateless sends only
 * the session id. Both go through SendLog, which ignores exceptions thrown while serializing or
 * starting the request.
 */
using Newtonsoft.Json;
using System.Net.Http;
using System.Text;

public static class Analytics
{
	const string API = "https://analytics.example/api";
	/// <summary>
	/// Created once when the class is first used, so every event from this process carries the same
	/// session id.
	/// </summary>
	static string sessionId = System.Guid.NewGuid().ToString();
	static readonly HttpClient client = new();
	public static void Log(State state, string @event, object? data = null)
	{
		if (!state.slot.HasValue)
			return;
		var obj = new
		{
			save = state.saveId,
			sess = sessionId,
			run = state.runId,
			@event, index = state.runPacketCount++,
			env = FeatureFlags.Debug ? "debug" : FeatureFlags.Demo is not null ? "demo" : "live",
			data,
		};
		SendLog(obj);
	}
	private static string GetEnvString()
	{
		if (FeatureFlags.Debug)
			return "debug";
		else if (FeatureFlags.Demo is not null)
			return "demo";
		else
			return "live";
	}
	//not stateful, session is only attributed with a save
	public static void LogStateless(string @event, object? data = null)
	{
		var obj = new
		{
			sess = sessionId,
			@event,
			env = FeatureFlags.Debug ? "debug" : "live",
			data,
		};
		SendLog(obj);
	}
	private static void SendLog(object obj)
	{
		try
		{
			var objSerialized = JsonConvert.SerializeObject(obj);
			global::Log.Line(objSerialized);
			if (FeatureFlags.EnableAnalytics)
				client.PostAsync(API + "/logs", new StringContent(objSerialized, Encoding.UTF8, "application/json"));
		}
		catch (Exception)
		{
			// ignore!
		}
	}
}
