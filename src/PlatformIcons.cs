/// <summary>
/// Picks the sprite for a controller button on the active gamepad family, so on-screen prompts can
/// show the matching glyph. GetPlatformIcon first calls GetPlatform, which returns
/// Editor.PLATFORM_OVERRIDE when it is non-null and the PLATFORM field otherwise. It then looks the
/// button up in that platform's table. The PS table maps by face position rather than by letter, so
/// Btn.A shows the cross glyph and Btn.Y the triangle. Mouse-and-keyboard, any other platform, and
/// buttons missing from a table all yield null, so callers must handle a null sprite.
/// </summary>
public static class PlatformIcons
{
    public static Platform PLATFORM;
    public static Platform GetPlatform()
    {
        return Editor.PLATFORM_OVERRIDE ?? PLATFORM;
    }

    public static Spr? GetPlatformIcon(Btn btn)
    {
        return GetPlatform() switch
        {
            Platform.Xbox => btn switch {
                Btn.A => Spr.gamepad_xbox_a,
                Btn.B=> Spr.gamepad_xbox_b,
                Btn.X=> Spr.gamepad_xbox_x,
                Btn.Y=> Spr.gamepad_xbox_y,
                Btn.TriggerL=> Spr.gamepad_xbox_zl,
                Btn.TriggerR=> Spr.gamepad_xbox_zr,
                Btn.BumperL=> Spr.gamepad_xbox_l,
                Btn.BumperR=> Spr.gamepad_xbox_r,
                Btn.Select=> Spr.gamepad_xbox_select,
                 _ => null
            },
            Platform.NX => btn switch
            {
                Btn.A => Spr.gamepad_nx_a,
                Btn.B => Spr.gamepad_nx_b,
                Btn.X => Spr.gamepad_nx_x,
                Btn.Y => Spr.gamepad_nx_y,
                Btn.TriggerL => Spr.gamepad_nx_zl,
                Btn.TriggerR => Spr.gamepad_nx_zr,
                Btn.BumperL => Spr.gamepad_nx_l,
                Btn.BumperR => Spr.gamepad_nx_r,
                Btn.Select => Spr.gamepad_nx_select,
                _ => null
            },
            Platform.PS => btn switch
            {
                Btn.A => Spr.gamepad_ps_x,
                Btn.B => Spr.gamepad_ps_circle,
                Btn.X => Spr.gamepad_ps_square,
                Btn.Y => Spr.gamepad_ps_triangle,
                Btn.TriggerL => Spr.gamepad_ps_zl,
                Btn.TriggerR => Spr.gamepad_ps_zr,
                Btn.BumperL => Spr.gamepad_ps_l,
                Btn.BumperR => Spr.gamepad_ps_r,
                Btn.Select => Spr.gamepad_ps_select,
                _ => null
            },
            Platform.MouseKeyboard=> null,
            _ => null,
        };
    }
}
