/*
 * An attribute on card classes or structs carrying deck, rarity, upgrade paths and offer flags.
 */
using System;

namespace CobaltCore;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class CardMeta : Attribute
{
	public bool dontOffer;
	public bool unreleased;
	public bool dontLoc;
	public Deck deck;
	public Rarity rarity;
	public bool weirdCard;
	/// <summary>
	/// Both arrays start empty rather than null.
	/// </summary>
	public Upgrade[] upgradesTo = Array.Empty<Upgrade>();
	public string[] extraGlossary = Array.Empty<string>();
}
