/*
 * Shared Newtonsoft.Json configurations; TypeNameHandling.Auto writes a type name whenever a
 * runtime type differs from the declared one, so subclass values load back as that subclass.
 */
using Newtonsoft.Json;

namespace CobaltCore;

public static class JSONSettings
{
	public static readonly JsonSerializerSettings indented = new JsonSerializerSettings
	{
		TypeNameHandling = TypeNameHandling.Auto,
		Formatting = Formatting.Indented
	};

	/// <summary>
	/// Indentation follows FeatureFlags.Debug as read once when the class is initialized.
	/// </summary>
	public static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings
	{
		TypeNameHandling = TypeNameHandling.Auto,
		Formatting = FeatureFlags.Debug ? Formatting.Indented : Formatting.None
	});
}
