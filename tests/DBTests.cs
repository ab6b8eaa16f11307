/*
 * Checks that the loaded database knows a colorless card, an artifact, an enemy type, status
 * definitions, a localized string and an event's choices. Loading runs once, through a static
 * Lazy, before any test body.
 */
using Xunit;

namespace Tests;

/// <summary>DB loads with no window, and the game's own calls find what it registered.</summary>
public class DBTests
{
	/// <summary>
	/// xUnit builds a new instance of the class for each test, so the one-time load lives in this
	/// static Lazy, whose default mode also lets only one thread run it.
	/// </summary>
	static readonly Lazy<bool> init = new(() =>
	{
		DB.TESTS_ARE_RUNNING = true;
		DB.InitSync();
		return true;
	});

	public DBTests() => _ = init.Value;

	[Fact]
	public void CardArtifactAndEnemyAreRegistered()
	{
		CardMeta meta = new CannonColorless().GetMeta();
		Assert.Equal(Deck.colorless, meta.deck);
		Assert.Contains(DB.releasedCards, c => c is CannonColorless);
		Assert.Equal(Deck.peri, new RevengeDrive().GetMeta().owner);
		Assert.Contains(nameof(RevengeDrive), DB.releasedArtifacts);
		Assert.Equal(typeof(LightFighterZone2), DB.enemies[nameof(LightFighterZone2)]);
	}

	[Fact]
	public void StatusDefsResolve()
	{
		Assert.True(DB.statuses[Status.shield].isGood);
		Assert.False(DB.statuses[Status.corrode].isGood);
		Assert.True(DB.statuses[Status.overdrive].affectedByTimestop);
		Assert.Equal(Spr.icons_ace, new AStatus { status = Status.ace, statusAmount = 1 }.GetIcon(DB.fakeState)!.Value.path);
	}

	[Fact]
	public void LocStringResolves()
	{
		Assert.Equal("BEGIN TIMELOOP", Loc.T("newRunOptions.title"));
	}

	[Fact]
	public void EventChoicesResolve()
	{
		List<Choice> choices = Choice.GetChoices(DB.fakeState, nameof(Events.AbandonedShipyard));
		Assert.Equal(new[] { "Try to repair the ship.", "Let's keep moving." }, choices.Select(c => c.label));
	}
}
