/*
 * Intents describe actions an enemy ship will take: GetSingleTooltip picks a glossary key from the
 * intent's fields, the base GetTooltips wraps it in one TTGlossary, and Apply turns the intent
 * into actions queued on the Combat. Most subclasses pass fromX on to the queued action as its
 * origin. Apply builds fresh action objects from the stored fields each time it runs.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CobaltCore
{
	/// <summary>
	/// With OptIn, only [JsonProperty] members are serialized.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	[DebuggerDisplay("typeName")]
	public class Intent
	{
		public virtual void Apply(State s, Combat c, Ship fromShip) { }

		public virtual string GetSingleTooltip(State s, Combat c, Ship fromShip)
		{
			return "intent.mystery";
		}

		public virtual List<Tooltip> GetTooltips(State s, Combat c, Ship fromShip)
		{
			return new()
			{
				new TTGlossary(GetSingleTooltip(s, c, fromShip))
			};
		}

		[JsonProperty]
		public int fromX;
		[JsonProperty]
		public string dialogueTag;
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class IntentAttack : Intent
	{
		[JsonProperty]
		public int multiHit = 1;
		[JsonProperty]
		public int damage;
		[JsonProperty]
		public Status? status = null;
		[JsonProperty]
		public int statusAmount = 1;
		[JsonProperty]
		public Card? cardOnHit = null;
		[JsonProperty]
		public CardDestination destination;
		[JsonProperty]
		public bool fast = false;

		/// <summary>
		/// status outranks cardOnHit, so an attack carrying both shows the status tooltip.
		/// </summary>
		public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
		{
			if (status != null)
				return "intent.attackStatus";

			if (cardOnHit != null)
				return "intent.attackCard";

			return "intent.attack";
		}

		public override List<Tooltip> GetTooltips(State s, Combat c, Ship fromShip)
		{
			var slist = new List<Tooltip>()
			{
				new TTGlossary(GetSingleTooltip(s, c, fromShip))
			};

			// The multihit entry appears only above one hit, carrying the count in bold pink
			// markup.
			if (multiHit > 1)
			{
				slist.Add(new TTGlossary("intent.multihit", $"<c=boldPink>{multiHit}</c>"));
			}
			return slist;
		}

		/// <summary>
		/// A copy of the AAttack is queued for each of the multiHit hits, so what one hit changes
		/// on its attack does not carry over. A multiHit of 0 or less queues nothing.
		/// </summary>
		public override void Apply(State s, Combat c, Ship fromShip)
		{
			// statusAmount is forced to 0 when there is no status, so its default of 1 only counts
			// alongside a status.
			var attack = new AAttack()
			{
				damage = Card.GetActualDamage(s, this.damage, true),
				status = status,
				statusAmount = status == null ? 0 : statusAmount,
				cardOnHit = cardOnHit,
				destination = destination,
				targetPlayer = true,
				fromX = fromX
			};

			// Multi-hit attacks are always fast, whatever the fast field holds.
			if (fast || multiHit > 1)
			{
				attack.fast = true;
			}

			for (var i = 0; i < multiHit; i++)
			{
				c.Queue(Mutil.DeepCopy(attack));
			}
		}
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class IntentStatus : Intent
	{
		[JsonProperty]
		public Status status;
		[JsonProperty]
		public int amount;
		[JsonProperty]
		public bool targetSelf = false;

		public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
		{
			// Corrode gets its own key only when self-targeted, while tempShield and shield get
			// theirs regardless of targetSelf. Example: corrode aimed at the player falls through
			// to intent.status.
			switch (status)
			{
				case Status.corrode when targetSelf:
					return "intent.corrodeSelf";
				case Status.tempShield:
					return "intent.tempShield";
				case Status.shield:
					return "intent.shield";
			}
			if (targetSelf)
				return "intent.statusSelf";

			return "intent.status";
		}

		/// <summary>
		/// The status lands on the player unless targetSelf is set.
		/// </summary>
		public override void Apply(State s, Combat c, Ship fromShip)
		{
			c.Queue(
				new AStatus()
				{
					status = status,
					statusAmount = this.amount,
					targetPlayer = !targetSelf,
					fromX = fromX
				}
			);
		}
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class IntentGiveCard : Intent
	{
		[JsonProperty] public Card card;
		[JsonProperty] public int amount = 1;
		[JsonProperty] public CardDestination destination;

		public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
		{
			return "intent.cardGlobal";
		}

		public override void Apply(State s, Combat c, Ship fromShip)
		{
			c.Queue(new AAddCard() { card = this.card, destination = this.destination, amount = amount });
		}
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class IntentMissile : Intent
	{
		[JsonProperty] public MissileType missileType;
		[JsonProperty] public bool targetPlayer = true;
		[JsonProperty] public bool bubbleShield = false;
		[JsonProperty] public string? skin;
		public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
		{
			return "intent.spawn";
		}

		public override void Apply(State s, Combat c, Ship fromShip)
		{
			// A new Missile is built from the configured fields on every Apply and spawned from
			// the enemy side.
			c.Queue(new ASpawn()
			{
				fromPlayer = false,
				fromX = fromX,
				thing = new Missile()
				{
					targetPlayer = targetPlayer,
					missileType = missileType,
					skin = skin,
					bubbleShield = bubbleShield
				}
			});
		}
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class IntentSpawn : Intent
	{
		[JsonProperty] public StuffBase thing;

		public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
		{
			return "intent.spawn";
		}

		public override void Apply(State s, Combat c, Ship fromShip)
		{
			// Each Apply queues the result of thing.DeepCopy() rather than the stored thing
			// itself.
			c.Queue(new ASpawn()
			{
				fromPlayer = false,
				fromX = fromX,
				thing = thing.DeepCopy()
			});
		}
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class IntentEscape : Intent
	{
		[JsonProperty] public string postEscapeScript;

		public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
		{
			return "intent.escape";
		}

		public override void Apply(State s, Combat c, Ship fromShip)
		{
			// postEscapeScript is handed to the escape action as its script.
			c.Queue(new AEscape() { targetPlayer = false, script = postEscapeScript });
		}
	}
}
