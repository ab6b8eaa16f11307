/// <summary>
/// Sole value, which ConfirmCard closes with after deleting a card.
/// </summary>
public enum CCResult
{
	Confirm
}
