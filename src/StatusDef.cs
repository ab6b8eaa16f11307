using Microsoft.Xna.Framework;

/// <summary>
/// A status effect's definition.
/// </summary>
public class StatusDef
{
    /// <summary>
    /// Whether it's a good status effect.
    /// </summary>
    public bool isGood;
    /// <summary>
    /// Color of the text to display for the status effect.
    /// </summary>
    public Color color;
    /// <summary>
    /// Status effect's border color, or <c>null</c> to not have a border.
    /// </summary>
    public Color? border = null;

    /// <summary>
    /// Status effect's icon.
    /// </summary>
    public Spr icon;
    /// <summary>
    /// Whether the status effect is affected by timestop.
    /// </summary>
    public bool affectedByTimestop = false;
}
