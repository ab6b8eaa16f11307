/// <summary>
/// Reticle shapes to pick from; Default, being zero, is the unset value.
/// </summary>
public enum ReticleMode
{
	Default,
	None,
	Quad,
	Left,
	Bottom
}
