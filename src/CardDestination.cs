/// <summary>
/// Deck is the default: AAddCard without a destination puts the card in the deck.
/// </summary>
public enum CardDestination
{
	Deck,
	Hand,
	Discard,
	Exhaust
}
