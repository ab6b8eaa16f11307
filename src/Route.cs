/// <summary>
/// Base class for a screen or mode, in which every hook is a virtual default so subclasses override
/// only what they need. By default the cursor, corner menu and cockpit are shown. Overworld panels,
/// peeking, being dead here and closing a sub-route all default to false, music defaults to null,
/// and the draw, update and enter/exit hooks do nothing.
/// </summary>
public class Route
{
    public virtual bool GetShowCursor() { return true; }
    public virtual bool GetShowCornerMenu() { return true; }
    public virtual bool GetShowCockpit() { return true; }
    public virtual bool GetShowOverworldPanels() { return false; }
    public virtual bool CanBePeeked() { return false; }
    public virtual bool CanBeDeadHere() { return false; } // it would be cool not to need this :<
    public virtual void DrawBG(G g) { }
    public virtual void RenderBehindCockpit(G g) { }
    public virtual void Update(G g) { }
    public virtual void Render(G g) { }
    public virtual void OnExit(State s) { }
    public virtual void OnEnter(State s) { }
    public virtual MusicState? GetMusic(G g) { return null; }
    public virtual bool TryCloseSubRoute(G g, Route r, object? arg) { return false; }
}
