/*
 * Applies each optional field that is set to the enemy's FinaleFrienemy AI: music state, hidden
 * enemy, spawn animation and cards sent to hand. It does nothing when the enemy AI is some other
 * type.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AFinaleUpdate : CardAction
{
	public FinaleFrienemy.FinaleMusicState? musicState;

	public bool? betweenPhases;

	public List<Card>? cards;

	public double? spawnAnimation;

	public override void Begin(G g, State s, Combat c)
	{
		if (c.otherShip.ai is FinaleFrienemy finaleFrienemy)
		{
			if (musicState.HasValue)
			{
				finaleFrienemy.musicState = musicState.Value;
			}
			if (betweenPhases.HasValue)
			{
				finaleFrienemy.hideEnemy = betweenPhases.Value;
			}
			if (spawnAnimation.HasValue)
			{
				finaleFrienemy.spawnAnimation = spawnAnimation.Value;
				// The intro sound plays only for a positive spawn animation value.
				if (finaleFrienemy.spawnAnimation > 0.0)
				{
					Audio.Play(FSPRO.Event.VaultIntro);
				}
			}
			// With no cards to send, the method stops here after the other fields are applied.
			if (cards == null)
			{
				return;
			}
			foreach (Card card in cards)
			{
				c.SendCardToHand(s, card);
			}
		}
	}
}
