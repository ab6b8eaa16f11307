/// <summary>
/// Shared blend states for sprite drawing: Normal blends non-premultiplied alpha, Add sums colors,
/// and Screen is built by hand.
/// </summary>
public static class BlendMode
{
	public static Microsoft.Xna.Framework.Graphics.BlendState Normal = Microsoft.Xna.Framework.Graphics.BlendState.NonPremultiplied;

	public static Microsoft.Xna.Framework.Graphics.BlendState Add = Microsoft.Xna.Framework.Graphics.BlendState.Additive;

	/// <summary>
	/// Screen gives src + dst × (1 − src) per color channel, so the result only brightens, while
	/// alpha still blends by source alpha.
	/// </summary>
	public static Microsoft.Xna.Framework.Graphics.BlendState Screen = new Microsoft.Xna.Framework.Graphics.BlendState
	{
		ColorBlendFunction = Microsoft.Xna.Framework.Graphics.BlendFunction.Add,
		ColorSourceBlend = Microsoft.Xna.Framework.Graphics.Blend.One,
		ColorDestinationBlend = Microsoft.Xna.Framework.Graphics.Blend.InverseSourceColor,
		AlphaSourceBlend = Microsoft.Xna.Framework.Graphics.Blend.SourceAlpha,
		AlphaDestinationBlend = Microsoft.Xna.Framework.Graphics.Blend.InverseSourceAlpha
	};
}
