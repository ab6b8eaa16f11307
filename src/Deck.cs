/// <summary>
/// none is the default, so an artifact without an owner counts as non-character.
/// </summary>
public enum Deck
{
	none,
	dizzy,
	riggs,
	peri,
	goat,
	eunice,
	hacker,
	shard,
	colorless,
	catartifact,
	ares,
	corrupted,
	dracula,
	evilriggs,
	jupiter,
	sasha,
	shout,
	soggins,
	starterdeck,
	test,
	tooth,
	trash
}
