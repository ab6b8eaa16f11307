using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CobaltCore;
using Xunit;

public class CombatTests
{
	const int ENEMY_DAMAGE = 3;

	/// <summary>
	/// An enemy lined up with the player's ship (both at x 7), without shields, that fires from
	/// its third part onto the player's cannon every turn.
	/// </summary>
	public class TestTarget : AI
	{
		public override Ship BuildShipForSelf(State s) => new Ship
		{
			x = 7,
			hull = 10,
			hullMax = 10,
			shieldMaxBase = 0,
			ai = this,
			parts = Enumerable.Range(0, 5).Select(i => new Part { type = i == 2 ? PType.cannon : PType.wing }).ToList()
		};

		public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) => new EnemyDecision
		{
			intents = new List<Intent> { new IntentAttack { fromX = 2, damage = ENEMY_DAMAGE } }
		};
	}

	/// <summary>Steps the game, as its loop does, until the queue is empty and the player may act.</summary>
	static void RunUntilPlayerCanAct(G g, Combat c)
	{
		for (int frame = 0; frame < 5000; frame++)
		{
			g.state.Update(g);
			if (c.introTimer > 0.5 && c.isPlayerTurn && c.PlayerCanAct(g.state))
				return;
		}
		Assert.Fail("the combat never handed the turn to the player");
	}

	[Fact]
	public void OneCombatPlayedThroughTheHandlers()
	{
		Directory.SetCurrentDirectory(AppContext.BaseDirectory);
		DB.TESTS_ARE_RUNNING = true;
		DB.InitSync();

		State s = State.NewGame(null, seed: 7, skipTutorial: true);
		// A known deck and no artifacts, so energy, shield and damage are exact.
		s.artifacts.Clear();
		foreach (Character ch in s.characters)
			ch.artifacts.Clear();
		s.deck.Clear();
		for (int i = 0; i < 10; i++)
			s.SendCardToDeck(new CannonColorless());
		G g = new G { state = s, settings = new Settings(), dt = 0.05 };

		s.ChangeRoute(() => Combat.Make(s, new TestTarget()));
		Combat c = Assert.IsType<Combat>(s.route);

		// The enemy moves first, then the player's first turn starts with full energy and a hand.
		RunUntilPlayerCanAct(g, c);
		Assert.Equal(1, c.turn);
		// A save taken now keeps the enemy's intent on the part it fires from.
		Combat saved = Assert.IsType<Combat>(Mutil.DeepCopy(s).route);
		Assert.Equal(2, saved.otherShip.parts[2].intent?.fromX);
		Assert.Equal(s.ship.baseEnergy, c.energy);
		Assert.Equal(s.ship.baseDraw, c.hand.Count);
		int enemyHull = c.otherShip.hull;

		// A click on a hand card, with the key its box is pushed with, plays it for 1 energy.
		Card card = c.hand[0];
		c.OnMouseDown(g, new Box { key = card.UIKey() });
		Assert.Equal(s.ship.baseEnergy - 1, c.energy);
		Assert.DoesNotContain(card, c.hand);
		RunUntilPlayerCanAct(g, c);
		Assert.Equal(enemyHull - 1, c.otherShip.hull);

		// End turn through its button's key: the enemy's turn fires its attack, then turn 2 begins
		// with energy refilled.
		int hull = s.ship.hull;
		Assert.Equal(0, s.ship.Get(Status.shield));
		c.OnMouseDown(g, new Box { key = new UIKey(UK.combat_endTurn) });
		Assert.NotEmpty(c.cardActions);
		RunUntilPlayerCanAct(g, c);
		Assert.Equal(2, c.turn);
		Assert.Equal(hull - ENEMY_DAMAGE, s.ship.hull);
		Assert.Equal(s.ship.baseEnergy, c.energy);
		Assert.Equal(s.ship.baseDraw, c.hand.Count);
	}

	[Fact]
	public void TheBallScoresOnlyInTheGoalItIsKickedInto()
	{
		DB.InitSync();
		State s = State.NewGame(null, skipTutorial: true);
		var c = new Combat { otherShip = new FootballFoe().BuildShipForSelf(s) };
		// A player kick from beside the player's goal (at x 0) sends the ball away from it.
		new Football { x = 1 }.GetActionsOnShotWhileInvincible(s, c, true, 2);
		Assert.Empty(c.cardActions);
		// The enemy's kick from there sends it in, and the fight ends.
		new Football { x = 1 }.GetActionsOnShotWhileInvincible(s, c, false, 2);
		Assert.Contains(c.cardActions, a => a is AEscape);
	}

	[Fact]
	public void EachShipFiresWithItsOwnModifiersAndEachHitIsItsOwnAttack()
	{
		DB.InitSync();
		State s = State.NewGame(null, skipTutorial: true);
		s.artifacts.Clear();
		foreach (Character ch in s.characters)
			ch.artifacts.Clear();
		var c = new Combat { otherShip = new TestTarget().BuildShipForSelf(s) };
		s.route = c;
		G g = new G { state = s, settings = new Settings() };
		s.ship.Set(Status.overdrive, 2);

		// The enemy's strafe shot on the player is not raised by the player's overdrive.
		c.otherShip.Set(Status.strafe, 1);
		new AMove { dir = 1, targetPlayer = false }.Begin(g, s, c);
		AAttack strafe = Assert.IsType<AAttack>(Assert.Single(c.cardActions));
		Assert.True(strafe.targetPlayer);
		Assert.Equal(1, strafe.damage);

		// A multi-hit intent queues one attack per hit, so what one hit changes stays with it.
		c.cardActions.Clear();
		new IntentAttack { damage = 1, fromX = 2, multiHit = 3 }.Apply(s, c, c.otherShip);
		Assert.Equal(3, c.cardActions.Distinct().Count());
	}
}
