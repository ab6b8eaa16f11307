/// <summary>
/// UI callbacks a Box can carry; G calls them with the Box that received the event.
/// </summary>
public interface OnMouseDown
{
	void OnMouseDown(G g, Box b);
}

public interface OnMouseDownRight
{
	void OnMouseDownRight(G g, Box b);
}

public interface OnInputPhase
{
	void OnInputPhase(G g, Box b);
}

public interface OnAfterUI
{
	void OnAfterUI(G g, Box b);
}
