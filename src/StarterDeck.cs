/*
 * Maps each deck to the cards and artifacts it starts with. Most decks add two cards. The
 * starterdeck entry also adds three colorless cards and an artifact, and the colorless entry adds
 * nothing.
 */
using System.Collections.Generic;

public class StarterDeck
{
	public List<Card> cards = new List<Card>();
	public List<Artifact> artifacts = new List<Artifact>();

	/// <summary>
	/// These objects are created once in a static table. Every lookup returns the same StarterDeck
	/// and the same card and artifact instances, so changing them affects all later readers. The
	/// entries use collection initializers, which add to the lists already created by the field
	/// initializers above, so those lists must stay non-null.
	/// </summary>
	public static Dictionary<Deck, StarterDeck> starterSets = new Dictionary<Deck, StarterDeck>()
	{
		{
			Deck.starterdeck, new StarterDeck
			{
				cards =
				{
					new CannonColorless(),
					new DodgeColorless(),
					new BasicShieldColorless()
				},
				artifacts =
				{
					new ShieldPrep(),
				}
			}
		},
		{
			Deck.dizzy, new StarterDeck
			{
				cards =
				{
					new BlockShot(),
					new BlockParty()
				}
			}
		},
		{
			Deck.riggs, new StarterDeck
			{
				cards =
				{
					new Scramble(),
					new DrawCannon(),
				}
			}
		},
		{
			Deck.peri, new StarterDeck
			{
				cards =
				{
					new Lunge(),
					new MultiShot(),
				}
			}
		},
		{
			Deck.goat, new StarterDeck
			{
				cards =
				{
					new AttackDroneCard(),
					new DroneShiftCard(),
				}
			}
		},
		{
			Deck.eunice, new StarterDeck
			{
				cards =
				{
					new EMPSlug(),
					new HeatSink(),
				}
			}
		},
		{
			Deck.hacker, new StarterDeck
			{
				cards =
				{
					new AdminDeployCard(),
					new RerollCard(),
				}
			}
		},
		{
			Deck.shard, new StarterDeck
			{
				cards =
				{
					new UnpoweredShardCard(),
					new MageHand(),
				}
			}
		},
		{
			Deck.colorless, new StarterDeck()
		},
	};
}
