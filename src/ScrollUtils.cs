/// <summary>
/// Adds wheel input to a scroll target clamped between -maxScroll and 0, then eases the scroll
/// toward it, snapping within half a unit.
/// </summary>
public static class ScrollUtils
{
	private const double SCROLL_RATE = 25*0.01;
	private const double SCROLL_LERP_RATE = 15;

	public static void ReadScrollInputAndUpdate(double dt, int maxScroll, ref double scroll, ref double scrollTarget)
	{
		scrollTarget += Input.scrollY * SCROLL_RATE;
		scrollTarget = Mutil.Clamp(scrollTarget, -Math.Max(0, maxScroll), 0);
		scroll = Mutil.LerpDelta(scroll, scrollTarget, SCROLL_LERP_RATE, dt);
		if(Math.Abs(scroll-scrollTarget) < 0.5)
			scroll = scrollTarget;
	}
}
