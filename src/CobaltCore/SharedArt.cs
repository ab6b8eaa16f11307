/*
 * Immediate-mode helpers that draw the game's common buttons, checkboxes, menu items, backdrops
 * and warning popups. Each widget pushes a keyed box with g.Push, reads its hover state, draws
 * sprites and text at the box's position, then calls g.Pop before returning, so pushes and pops
 * stay balanced. Widgets report their state through ButtonResult, and ButtonText builds on
 * ButtonSprite by drawing a label over the sprite button.
 */
using System;
using torberel.text;

namespace CobaltCore;

public static class SharedArt
{
    /// <summary>
    /// Returned by every widget here: v is the box's top-left, and innerOffset is a vertical nudge
    /// that callers add to any content drawn inside the button.
    /// </summary>
    public struct ButtonResult
    {
        public bool isHover;

        /// <summary>
        /// Unlike isHover, this ignores inactive and showAsPressed, so it is true whenever the
        /// pointer is over the box, unless noHover is set.
        /// </summary>
        public bool FIXME_isHoverForTooltip;

        public Vec v;

        public Vec innerOffset;
    }
    
    public const double NORMAL_WARNING_DURATION = 1.5;

    public static ButtonResult ButtonSprite(G g, Rect rect, UIKey key, Spr sprite, Spr spriteHover, Spr? spriteDown = null, Color? boxColor = null,
        bool inactive = false, bool flipX = false, bool flipY = false, OnMouseDown? onMouseDown = null, bool autoFocus = false, bool noHover = false, bool showAsPressed = false, bool gamepadUntargetable = false
        , UIKey? leftHint = null, UIKey? rightHint = null)
    {
        var box = g.Push(key, rect, inactive: inactive, autoFocus: autoFocus, gamepadUntargetable: gamepadUntargetable, onMouseDown: onMouseDown, leftHint: leftHint, rightHint: rightHint);
        var v = box.rect.xy;
        // isHover is fixed here, before a held mouse button can set showAsPressed below, so
        // holding the button changes the sprite and offset but not isHover.
        bool isHover = !noHover && (box.IsHover() || showAsPressed) && !inactive;
        // The pressed look from holding the mouse is only used when a down sprite exists; a
        // caller-passed showAsPressed with no spriteDown falls back to spriteHover.
        if (spriteDown.HasValue && box.IsHover() && Input.mouseLeft)
        {
            showAsPressed = true;
        }
        Draw.Sprite(showAsPressed ? spriteDown ?? spriteHover : isHover ? spriteHover : sprite, v.x, v.y, flipX, flipY, color: boxColor);
        // innerOffset.y is 2 when pressed, 1 when hovered, else 0, so labels sink along with the
        // button art.
        var buttonResult = new ButtonResult
        {
            isHover = isHover,
            FIXME_isHoverForTooltip = !noHover && box.IsHover(),
            v = v,
            innerOffset = new Vec(0, showAsPressed ? 2 : isHover ? 1 : 0)
        };
        g.Pop();
        return buttonResult;
    }

    public static ButtonResult ButtonText(G g, Vec localV, UIKey key, string text, Color? textColor = null, Color? boxColor = null, 
        bool inactive = false, OnMouseDown? onMouseDown = null, Spr? sprite = null, Spr? spriteHover = null, Spr? spriteDown = null, Rect? rect = null, 
        bool autoFocus = false, bool showAsPressed = false, bool gamepadUntargetable = false, bool hasDownState = false, Btn? platformButtonHint = null
        , UIKey? leftHint = null, UIKey? rightHint = null
        , TAlign? align = null, int textOffsetX = 0, double maxTextWidth = 50, double letterSpacing = 0, double extraScaleText = 1)
    {
         // rect is relative to localV and defaults to the 61x25 base button.
         var Wrect = (rect ?? new Rect(0, 0, 61, 25)) + new Vec(localV.x, localV.y);
        // A down sprite is used only if one is passed or hasDownState is set; otherwise pressing
        // needs showAsPressed.
        var buttonResult = SharedArt.ButtonSprite(g, Wrect, key, sprite ?? Spr.buttons_base_gray, spriteHover ?? Spr.buttons_base_gray_over, spriteDown ?? (hasDownState ? Spr.buttons_base_gray_down : null) , boxColor ?? Colors.buttonBoxNormal, inactive, autoFocus: autoFocus, showAsPressed: showAsPressed, gamepadUntargetable: gamepadUntargetable, onMouseDown: onMouseDown, leftHint: leftHint, rightHint: rightHint);
        Color color = buttonResult.isHover ? Colors.white : textColor ?? Colors.textMain;
        // The size returned here is used below to centre the label vertically.
        var size = Draw.Text(text, 0, 0, null, color, null, null, maxTextWidth, TAlign.Center, true, 8, letterSpacing: letterSpacing, extraScale: extraScaleText);
        // Example with the default rect, an 8-high label and a hovered button: x = v.x + 31, y =
        // v.y + 12.5 + 1 - 4 = v.y + 9.5, then 0.5 less when the locale is not high-res.
        Draw.Text(text, buttonResult.v.x + (Wrect.w + 1) / 2 + textOffsetX, buttonResult.v.y + Wrect.h / 2 + buttonResult.innerOffset.y - size.h / 2 + (DB.currentLocale.isHighRes ? 0 : -0.5),
            color: color, align: align ?? TAlign.Center, maxWidth: maxTextWidth, lineHeight: 8, letterSpacing: letterSpacing, extraScale: extraScaleText);
        if (platformButtonHint.HasValue)
        {
            var platformButton = platformButtonHint.Value;
            Spr? platformIcon = PlatformIcons.GetPlatformIcon(platformButton);
            // The hint icon sits 5 px left of the button and follows innerOffset, so it moves with
            // the pressed or hovered art.
            Draw.Sprite(platformIcon, buttonResult.v.x - 5, buttonResult.v.y + 5 + buttonResult.innerOffset.y, color: PlatformIcons.GetPlatform() == Platform.Xbox ? Colors.white : Colors.textMain);
        }
        return buttonResult;
    }

    public static ButtonResult SelectButtonText(G g, Vec localV, UIKey key, string text, bool isSelected,
        Color? textColor = null, Color? boxColor = null, OnMouseDown? onMouseDown = null, UIKey? leftHint = null, UIKey? rightHint = null
        , UIKey? upHint = null, UIKey? downHint = null, bool noInput = false)
    {
        // Fixed 61x17 box. Being selected gives the same highlighted sprite and white text as
        // hovering.
        var box = g.Push(key, new Rect(localV.x, localV.y, 61, 17), onMouseDown: onMouseDown, leftHint: leftHint, rightHint: rightHint, upHint: upHint, downHint: downHint, noInput: noInput);
        var v = box.rect.xy;
        Color color = boxColor ?? Colors.buttonBoxNormal;
        Color color2 = box.IsHover() || isSelected ? Colors.white : textColor ?? Colors.textMain;
        Draw.Sprite(box.IsHover() || isSelected ? Spr.buttons_select_over : Spr.buttons_select_normal, v.x, v.y, false, false, color: color);
        Draw.Text(text, v.x + 30, v.y + 6, color: color2, align: TAlign.Center, maxWidth: null, lineHeight: null);
        // innerOffset is left at zero, so content does not shift with hover.
        var buttonResult = new ButtonResult { isHover = box.IsHover(), v = v };
        g.Pop();
        return buttonResult;
    }

    public static ButtonResult Checkbox(G g, Vec localV, UIKey key, string text, bool isSelected,
        Color? textColor = null, Color? boxColor = null, OnMouseDown? onMouseDown = null)
    {
        var box = g.Push(key, new Rect(localV.x, localV.y, 61, 9), onMouseDown: onMouseDown);
        var v = box.rect.xy;
        Color color = boxColor ?? Colors.buttonBoxNormal;
        Color color2 = box.IsHover() || isSelected ? Colors.white : textColor ?? Colors.textMain;
        // The sprite reflects only isSelected; hovering changes just the text colour.
        Draw.Sprite(isSelected ? Spr.checkbox_normal_on : Spr.checkbox_normal_off, v.x, v.y, false, false, color: color);
        Draw.Text(text, v.x + 12, v.y + 2, color: color2, maxWidth: null, lineHeight: null);
        var buttonResult = new ButtonResult { isHover = box.IsHover(), v = v };
        g.Pop();
        return buttonResult;
    }

    public static ButtonResult CheckboxBig(G g, Vec localV, UIKey key, bool isSelected,
        Color? textColor = null, Color? boxColor = null, OnMouseDown? onMouseDown = null, bool noHover = false)
    {
        // Fixed 15x17 box with no label. noHover suppresses only the reported isHover, not the
        // drawing.
        var box = g.Push(key, new Rect(localV.x, localV.y, 15, 17), onMouseDown: onMouseDown);
        var v = box.rect.xy;
        Color color = boxColor ?? Colors.buttonBoxNormal;
        bool isHover = !noHover && box.IsHover();
        Draw.Sprite(isSelected ? Spr.checkbox_big_on : Spr.checkbox_big_off, v.x, v.y, false, false, color: color);
        var buttonResult = new ButtonResult { isHover = isHover, v = v };
        g.Pop();
        return buttonResult;
    }
    
    public static void DrawCore(G g, bool showCobalt = false, Vec offset = default)
    {
        Draw.Sprite(Spr.cockpit_deletionChamber, offset.x, offset.y);
        // The core is centred on screen and bobs vertically by up to 4 px on a sine of twice the
        // elapsed time.
        if (showCobalt)
            Draw.Sprite(Spr.cockpit_cobalt_core, offset.x + G.screenSize.x / 2, offset.y + G.screenSize.y / 2 + Math.Sin(g.time * 2) * 4.0, originRel: new Vec(0.5, 0.5));
        Voronois.DustMotes(g, 40, Colors.defaultDust, g.time, G.screenSize / 2, G.screenSize);
    }

    public static void DrawEngineering(G g)
    {
        Draw.Sprite(Spr.cockpit_engineeringDeck, 0d, 0d);
    }

    public static ButtonResult MenuItem(G g, Vec v, int width, bool isBig, UIKey key, string name, OnMouseDown? onMouseDown = null)
    {
        // Big items are 33 tall and small ones 19; the box is always offered autofocus.
        var box = g.Push(key, new Rect(0, 0, width, isBig ? 33 : 19) + v, autoFocus: true, onMouseDown: onMouseDown);
        int closeOffset = 10;
        if (box.IsHover())
        {
            Draw.Rect(box.rect.x, box.rect.y, box.rect.w, box.rect.h, Colors.menuHighlightBox, BlendMode.Screen);
        }
        
        
        // Text is inset 10 px from the left. Big items use the DB.stapler font and bold pink text,
        // and both sizes turn white when hovered.
        Draw.Text(name, box.rect.x +   closeOffset, box.rect.y + 5, isBig ? DB.stapler : DB.thicket , box.IsHover() ? Colors.white : (isBig ? Colors.boldPink : Colors.textMain));

        g.Pop();
        // Unlike the other widgets, v here is the caller's position, not box.rect.xy.
        return new ButtonResult { isHover = box.IsHover(), v = v };
    }

    public static void WarningPopup(G g, UIKey uiKey, string txt, Vec pos)
    {
        // A zero-size box at pos, used only for its key and resolved position.
        Vec v = g.Push(uiKey, default(Rect) + pos).rect.xy;
        int thiccFactor = 1;
        // The rect returned here gives the text bounds that the frame is fitted to.
        var title = Draw.Text(txt, v.x, v.y + 4, null, null, null, null, null, TAlign.Center, true);
        // The frame extends 7 px beyond the text on each side and starts 2 px above it, with a
        // fixed height of 17.
        SpriteUtil.ThreeSlice(Spr.buttons_popup_line, (int)(v.x + title.x - 7), (int)(v.y + title.y - 2), (int)(title.w + 14), 17, 120, 2, 2, Colors.redd.fadeAlpha(thiccFactor));
        
        // Drawn after the frame so the text appears on top of it.
        Draw.Text(txt, v.x, v.y + 4, null, Colors.textMain.fadeAlpha(thiccFactor), null, null, null, TAlign.Center);
        
        
        g.Pop();
    }
}
