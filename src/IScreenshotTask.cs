/// <summary>
/// An editor task that drives the game each frame and captures after rendering.
/// </summary>
public interface IScreenshotTask
{
	void Update(G g);

	void AfterRender(G g);
}
