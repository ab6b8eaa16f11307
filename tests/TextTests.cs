public class TextTests
{
	// Draw.Text measures without drawing: colour tags take no room, and a width wraps the line.
	[Fact]
	public void TaggedTextWrapsAtTheWidthAndReportsItsBounds()
	{
		DB.InitSync();
		Rect plain = Draw.Text("Gain two shields now.", 0, 0, dontDraw: true);
		Rect tagged = Draw.Text("Gain <c=artifact>two shields</c> now.", 0, 0, dontDraw: true);
		Assert.Equal(plain.w, tagged.w);
		Assert.Equal(plain.h, tagged.h);

		Rect wrapped = Draw.Text("Gain <c=artifact>two shields</c> now.", 0, 0, maxWidth: 60, dontDraw: true);
		Assert.True(wrapped.w <= 60);
		Assert.True(wrapped.h >= plain.h + DB.pinch.metrics.lineHeight);
	}
}
