/// <summary>
/// Five blurb placements: the four sides plus centred.
/// </summary>
public enum BlurbDir
{
	Up,
	Down,
	Left,
	Right,
	Center
}
