/*
 * A settings struct that each card's GetData fills with an object initializer. Any field a card
 * leaves out keeps the initializer default shown here.
 */
namespace CobaltCore;

public struct CardData
{
	public int cost = 0;
	public bool exhaust = false;
	public bool retain = false;
	public bool recycle = false;
	public bool infinite = false;
	public bool unplayable = false;
	public bool temporary = false;
	public bool flippable = false;
	public bool floppable = false;
	public bool buoyant = false;
	public bool singleUse = false;
	public bool unremovableAtShops = false;
	public string description = null;
	public string artTint = null;
	public Spr? art = null;
	public Spr? artOverlay = null;

	/// <summary>
	/// This explicit constructor is what lets the field initializers run; default(CardData) skips
	/// them.
	/// </summary>
	public CardData()
	{
	}
}
