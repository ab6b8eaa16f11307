/// <summary>
/// Fans cards out around offset. The spacing is cardSepMax unless maxWidth divided by the number of
/// gaps is smaller, and it is floored. For example, three cards with maxWidth 100 get spacing 50
/// and x offsets -79, -29 and 21. With instant set, each card's position also jumps straight to its
/// target.
/// </summary>
public static class CardUtils
{
    public static void FanOut(List<Card> hand, Vec offset, int cardSepMax = 60, double? maxWidth = null, bool instant = false)
    {
        for (int i = 0; i < hand.Count; i++)
        {
            var cardSep = hand.Count <= 1 ? cardSepMax : Math.Floor(Math.Min(cardSepMax, (maxWidth ?? double.MaxValue) / (hand.Count - 1)));
            var pos = offset + new Vec((-(hand.Count / 2.0) + i + 0.5) * cardSep - 29.0, 0.0);
            var card = hand[i];
            card.targetPos = pos;
            if (instant)
                card.pos = card.targetPos;
        }
    }
}
