/*
 * Takes one screenshot per queued locale. Each call to Next first saves a PNG of the locale
 * switched to by the previous call, then queues a switch to the next locale. The caller must call
 * Next once more after the last switch so that locale is captured before IsDone turns true.
 */
using System.Collections.Generic;
using System.IO;

public class LocaleScreenshotTask
{
	/// <summary>
	/// Fixed at construction, so every screenshot from one task goes into the same desktop folder.
	/// </summary>
	public string name = System.DateTime.Now.ToFileTime().ToString();

	public Queue<string> queue;

	public string? current;

	public void Next(G g)
	{
		if (current != null)
		{
			string path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop), "cobaltcore_" + name, current + ".png");
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
			g.mg.TakeScreenshot(path);
		}
		if (queue.Count > 0)
		{
			current = queue.Dequeue();
			g.queue.Add(new GChangeLocale
			{
				locale = current
			});
		}
		else
		{
			current = null;
		}
	}

	public bool IsDone()
	{
		if (queue.Count == 0)
		{
			return current == null;
		}
		return false;
	}
}
