/// <summary>
/// Node kinds; the @ prefix lets the C# keyword event serve as a member name.
/// </summary>
public enum NodeType
{
	combat,
	@event,
	voidShout
}
