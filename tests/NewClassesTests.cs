/*
 * Checks a card and an enemy AI inside a real Combat built on a fake state, with no frame timing.
 * StartCombat sets up the database and returns the G and the Combat it made. RunQueue then runs
 * the queued actions directly, one after another, until a test's condition holds.
 */
using System.Linq;
using CobaltCore;
using Xunit;

namespace Tests;

public class NewClassesTests
{
	// Runs queued combat actions one by one (no frame timers) until done() holds or the queue is empty.
	static void RunQueue(G g, Combat c, System.Func<bool> done)
	{
		// The cap of 200 actions stops a queue that keeps refilling itself from looping forever.
		for (int i = 0; i < 200 && !done() && c.cardActions.Count > 0; i++)
		{
			CardAction a = c.cardActions[0];
			// The action is removed before Begin, so it is not run a second time on the next pass.
			c.cardActions.RemoveAt(0);
			a.Begin(g, g.state, c);
		}
	}

	static (G, Combat) StartCombat(AI ai)
	{
		// Relative data paths used by InitSync now resolve against the test output folder.
		System.IO.Directory.SetCurrentDirectory(System.AppContext.BaseDirectory);
		DB.TESTS_ARE_RUNNING = true;
		DB.InitSync();
		State s = State.FakeState();
		Combat c = Combat.Make(s, ai);
		s.route = c;
		return (new G { state = s, settings = new Settings(), dt = 0.05 }, c);
	}

	[Fact]
	public void SeekerMissileCardLaunchesASeekerMissile()
	{
		var (g, c) = StartCombat(new LightFighter());
		// Empties the queue so it holds only what playing the card adds.
		c.cardActions.Clear();
		Card card = new SeekerMissileCard();
		c.hand.Add(card);

		Assert.True(c.TryPlayCard(g.state, card, playNoMatterWhatForFree: true));
		RunQueue(g, c, () => c.stuff.Values.Any(o => o is Missile));

		// Exactly one object is on the field, and it is the seeker aimed away from the player.
		Missile missile = Assert.IsType<Missile>(Assert.Single(c.stuff.Values));
		Assert.Equal(MissileType.seeker, missile.missileType);
		Assert.False(missile.targetPlayer);
	}

	[Fact]
	public void WideMissilerOpensWithAHeavyMissile()
	{
		var (g, c) = StartCombat(new WideMissiler());
		Assert.IsType<WideMissiler>(c.otherShip.ai);

		// Runs the combat's opening actions until some enemy part shows an intent.
		RunQueue(g, c, () => c.otherShip.parts.Any(p => p.intent != null));

		// Part 2 must carry the heavy missile intent and part 0 an attack intent.
		IntentMissile heavy = Assert.IsType<IntentMissile>(c.otherShip.parts[2].intent);
		Assert.Equal(MissileType.heavy, heavy.missileType);
		Assert.IsType<IntentAttack>(c.otherShip.parts[0].intent);
	}
}
