/// <summary>
/// Shows a question-mark icon and draws the asteroid sprite at v, unflipped and with no offset.
/// </summary>
public class FakeDrone : StuffBase
{
    public override Spr? GetIcon()
    {
        return Spr.icons_questionMark;
    }

    public override void Render(G g, Vec v)
    {
        this.DrawWithHilight(g, Spr.drones_asteroid, v, false, false);
    }
}
