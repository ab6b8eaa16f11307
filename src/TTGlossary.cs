/*
 * Turns a dotted glossary key and its format values into an optional icon and localized rich text,
 * then lays them out as a tooltip entry. Render calls BuildIconAndText, which branches on the
 * key's first segment and mostly builds a colored, upper-cased name line over a description
 * through MakeNameDescPair and BuildString. Keys without a recognized prefix fall back to
 * localizing the whole key. Some status and card trait keys first replace their format values with
 * platform button labels, and that replacement is written back into the vals field.
 */
using FSPRO;
using System;
using System.Collections.Generic;
using System.Linq;

public class TTGlossary : Tooltip
{
    /// <summary>
    /// The values fill the description's placeholders and are each wrapped in bold pink markup when
    /// the string is built.
    /// </summary>
    public TTGlossary(string key, params object[] vals)
    {
        this.key = key;
        this.vals = vals;
    }

    public override Rect Render(G g, Boolean dontDraw)
    {
        (Spr? icon, string text) = BuildIconAndText();
        // With an icon, one indent shifts the text right so the sprite at the box's left edge
        // doesn't overlap it; the three listed icons get a second indent.
        if (icon != null)
        {
            text = Tooltip.GetIndent() + text;
            if (icon == Spr.icons_exhaustHand || icon == Spr.icons_discardHand|| icon == Spr.icons_stunShip)
            {
                text = Tooltip.GetIndent() + text;
            }
        }
        // Measuring with dontDraw first means the returned size is the same whether or not the
        // entry is drawn; text wraps at 100.
        var size = Draw.Text(text, 0, 0, color: Colors.textMain, maxWidth: 100, dontDraw: true);
        if (!dontDraw)
        {
            // The pushed box supplies the screen origin for both the icon and the text, and must
            // be popped after drawing.
            var iconBox = g.Push(rect: size);
            if (icon != null)
            {
                // The icon sits one pixel left of and two below the origin, while the text starts
                // four below; flipIconY flips only the sprite.
                Draw.Sprite(((Spr)icon), iconBox.rect.x - 1, iconBox.rect.y + 2, flipY: flipIconY);
            }
            Draw.Text(text, iconBox.rect.x, iconBox.rect.y + 4, color: Colors.textMain, maxWidth: 100);
            g.Pop();
        }
        return size;
    }

    public (Spr?, string) BuildIconAndText()
    {
        // Example: "status.evadeAlt" gives key_1 "status" and key_2 "evadeAlt"; a third segment,
        // as in "action.X.name", becomes key_3.
        var split = key.Split('.'); // split by categories
        // A single-segment key or an unknown first segment skips the switch and reaches the plain
        // lookup at the end.
        if(split.Length >= 2  && prefixes.Contains(split[0]))
        {
            var key_1 = split[0];
            var key_2 = split[1];
            string? key_3 = (split.Length > 2) ? split[2] : null;
            switch (key_1)
            {
                case "midrow":return ( TryGetIcon(key_2), MakeNameDescPair(CachedStringExtensions.FF("midrow.{0}.name", key_2), "drone", CachedStringExtensions.FF("midrow.{0}.desc", key_2), vals));
                case "status":
                    bool isAlt = false;
                    // An Alt suffix picks the status.X.desc.alt description, while the name and
                    // icon use the trimmed segment: "evadeAlt" becomes "evade".
                    if(key_2.EndsWith("Alt"))
                    {
                        isAlt = true;
                        key_2 = key_2.Substring(0, key_2.Length - 3);
                    }
                    // This compares the full key, so "status.evadeAlt" keeps its own values and
                    // gets no key labels.
                    if (key == "status.evade" || key == "status.droneShift")
                    {
                        var keys = GetLeftRightTooltipKeys(key);
                        if (keys != null)
                        {
                            // Writing the field means these labels stay in vals for later renders
                            // of this tooltip.
                            vals = new object[] { keys.Value.Item1, keys.Value.Item2 };
                        }
                    }
                    return (TryGetIcon(key_2), MakeNameDescPair(CachedStringExtensions.FF("status.{0}.name", key_2), "status", !isAlt? CachedStringExtensions.FF("status.{0}.desc", key_2) : CachedStringExtensions.FF("status.{0}.desc.alt", key_2), vals));
                case "cardtrait": 
                    // On a controller, flippable switches to its _controller strings, and its
                    // single value becomes the platform's B or circle label; unlisted platforms
                    // use the Xbox label.
                    if(key_2 == "flippable")
                    {
                        var platform = PlatformIcons.GetPlatform();
                        if (platform != Platform.MouseKeyboard)
                        {
                            key_2 = "flippable_controller";
                            string button = platform switch
                            {
                                Platform.Xbox => Loc.T("controller.xbox.b"),
                                Platform.NX => Loc.T("controller.nx.b"),
                                Platform.PS => Loc.T("controller.ps.circle"),
                                _ => Loc.T("controller.xbox.b")
                            };
                            vals = new object[] { button };
                        }
                    }
                    // Floppable gets the same substitution, checked separately from flippable
                    // above.
                    if (key_2 == "floppable")
                    {
                        var platform = PlatformIcons.GetPlatform();
                        if (platform != Platform.MouseKeyboard)
                        {
                            key_2 = "floppable_controller";
                            string button = platform switch
                            {
                                Platform.Xbox => Loc.T("controller.xbox.b"),
                                Platform.NX => Loc.T("controller.nx.b"),
                                Platform.PS => Loc.T("controller.ps.circle"),
                                _ => Loc.T("controller.xbox.b")
                            };
                            vals = new object[] { button };
                        }
                    }
                    return (
                        TryGetIcon(key_2), MakeNameDescPair(CachedStringExtensions.FF("cardtrait.{0}.name", key_2), "cardtrait", CachedStringExtensions.FF("cardtrait.{0}.desc", key_2), vals));
                case "action":
                    // For "action.X.name" or "action.X.desc" the full key is localized directly: a
                    // name is upper-cased and wrapped in action color, while a desc is returned as
                    // is. Any other third segment, or none, builds the usual name and description
                    // pair from key_2.
                    if(key_3 is "name" or "desc")
                    {
                        string text = BuildString(key, vals);
                        return
                        (
                            TryGetIcon(key_2),  
                            key_3 == "name" ? CachedStringExtensions.FF("<c=action>{0}</c>", text.ToUpper()) : text);
                    } else
                    {
                        return (TryGetIcon(key_2), MakeNameDescPair(CachedStringExtensions.FF("action.{0}.name", key_2), "action", CachedStringExtensions.FF("action.{0}.desc", key_2), vals));
                    }
                case "parttrait": return ( TryGetIcon(key_2), MakeNameDescPair(CachedStringExtensions.FF("parttrait.{0}.name", key_2), "parttrait", CachedStringExtensions.FF("parttrait.{0}.desc", key_2), vals));
                case "destination": return ( TryGetIcon(key_2), MakeNameDescPair(CachedStringExtensions.FF("destination.{0}.name", key_2), "deck", CachedStringExtensions.FF("destination.{0}.desc", key_2), vals));
                case "actionMisc": return ( TryGetIcon(key_2), MakeNameDescPair(CachedStringExtensions.FF("actionMisc.{0}.name", key_2), "keyword", CachedStringExtensions.FF("actionMisc.{0}.desc", key_2), vals));
                case "part": return (TryGetIcon(key_2), MakeNameDescPair(CachedStringExtensions.FF("part.{0}.name", key_2), "part", CachedStringExtensions.FF("part.{0}.desc", key_2), vals));
                // Environment entries never get an icon, so their text is not indented.
                case "env": return (null, MakeNameDescPair(CachedStringExtensions.FF("env.{0}.name", key_2), "env", CachedStringExtensions.FF("env.{0}.desc", key_2), vals));
            }
        }
        // In the fallback the whole key serves both as the icon lookup and as the localization
        // key.
        return ( TryGetIcon(key), BuildString(key, vals));
    }

    /// <summary>
    /// A missing entry yields null, which leaves the text unindented and draws no sprite.
    /// </summary>
    static private Spr? TryGetIcon(string key)
    {
        return ( DB.icons.TryGetValue(key, out var spr) ? spr : null);
    }

    /// <summary>
    /// Builds "&lt;c=nameColor&gt;" around the localized name in upper case, then a newline and the
    /// formatted description, so every glossary entry shows a colored title line over its body.
    /// </summary>
    public static string MakeNameDescPair(string nameKey, string nameColor, string descKey, object[] vals)
    {
        return string.Format("<c={0}>{1}</c>\n{2}", nameColor, Loc.T(nameKey).ToUpper(), BuildString(descKey, vals));
    }

    public static string BuildString(string key, object[] vals)
    {
        // Each value is turned into text with ToString and wrapped in boldPink markup before
        // substitution; a null vals array formats with no arguments.
        bool needFormat = true;
        object[] array_1 = vals?.Select((v) => CachedStringExtensions.FF("<c=boldPink>{0}</c>", v.ToString() ?? "")).ToArray();
        return Loc.T(key, needFormat, array_1 ?? Array.Empty<string>());
    }

    /// <summary>
    /// Gives the localized left and right key labels for the current platform, but only for the
    /// evade and droneShift statuses; any other key returns null.
    /// </summary>
    public (string, string)? GetLeftRightTooltipKeys(string key) 
    {
        
        (string, string) val;
        switch (key)
        {
            case "status.evade":
                switch (PlatformIcons.GetPlatform())
                {
                    case Platform.MouseKeyboard:
                        val = (Loc.T("keyboardKey.A"), Loc.T("keyboardKey.D"));
                        break;
                    case Platform.Xbox:
                        val = (Loc.T("controller.xbox.lt"), Loc.T("controller.xbox.rt"));
                        break;
                    case Platform.NX:
                        val = (Loc.T("controller.nx.zl"), Loc.T("controller.nx.zr"));
                        break;
                    case Platform.PS:
                        val = (Loc.T("controller.ps.l2"), Loc.T("controller.ps.r2"));
                        break;
                    // An unrecognized platform falls back to the Xbox trigger labels, matching the
                    // fallback used for card traits.
                    default:
                        val = (Loc.T("controller.xbox.lt"), Loc.T("controller.xbox.rt"));
                        break;
                }
                break;
            case "status.droneShift":
                switch (PlatformIcons.GetPlatform())
                {
                    case Platform.MouseKeyboard:
                        val = (Loc.T("keyboardKey.Q"), Loc.T("keyboardKey.E"));
                        break;
                    case Platform.Xbox:
                        val = (Loc.T("controller.xbox.lb"), Loc.T("controller.xbox.rb"));
                        break;
                    case Platform.NX:
                        val = (Loc.T("controller.nx.l"), Loc.T("controller.nx.r"));
                        break;
                    case Platform.PS:
                        val = (Loc.T("controller.ps.l1"), Loc.T("controller.ps.r1"));
                        break;
                    default:
                        val = (Loc.T("controller.xbox.lb"), Loc.T("controller.xbox.rb"));
                        break;
                }
                break;
            default:
                return null;
        }
        return val;
    }

    /// <summary>
    /// The first dot-separated segment picks the formatting branch, and the second names the icon
    /// and localization entries.
    /// </summary>
    public string key;
    public object[] vals;
    public bool flipIconY;

    /// <summary>
    /// Lists the first segments BuildIconAndText accepts; a segment missing from this set takes the
    /// fallback path even if a switch case exists for it.
    /// </summary>
    private static HashSet<string> prefixes = new HashSet<string> { 
        "midrow",
        "status",
        "cardtrait",
        "action",
        "parttrait",
        "destination",
        "actionMisc",
        "part",
        "env"
    };
}
