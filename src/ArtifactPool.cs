/// <summary>
/// Common is the default: ArtifactMeta starts with one default pool entry.
/// </summary>
public enum ArtifactPool
{
	Common,
	Boss,
	EventOnly,
	DailyOnly,
	ShieldPrepPool,
	Unreleased
}
