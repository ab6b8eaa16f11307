/*
 * Base for backgrounds: every hook is virtual and either does nothing or returns false, so a
 * subclass overrides only the drawing or state it needs.
 */
namespace Cobalt.Core;

public class BG
{
	public virtual void Render(G g, double t, Vec offset)
	{
	}

	public virtual void RenderOverShips(G g, double t, Vec offset)
	{
	}

	public virtual bool GetDrawsOwnWalls()
	{
		return false;
	}

	public virtual bool ShipsCanCastShadows()
	{
		return false;
	}
	
    public virtual void OnAction(State s, string action)
    {
    }

    public virtual bool IsWaiting(State s)
    {
        return false;
    }

    public virtual void _JustUpdate(G g, double t)
    {
    }
}
