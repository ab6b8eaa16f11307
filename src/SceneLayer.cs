/// <summary>
/// Sent to the music as a number.
/// </summary>
public enum SceneLayer
{
	Intro,
	Outro,
	ship_rough,
	ship_undamaged
}
