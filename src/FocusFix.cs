/*
 * Reports whether the game window has input focus, using an SDL GetWindowFlags delegate fetched by
 * reflection from the assembly that holds GameWindow. It returns null when it cannot, so callers
 * keep the default IsActive behaviour. The lookup runs only once, and its result stays in the
 * static fields.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Sentry;

public static class FocusFix {
    private static bool triedToGetSdlMethod = false;
    private static Delegate sdl_getWindowFlags;

    public static bool? IsActiveFix(Game game) {
        if(!triedToGetSdlMethod) {
            triedToGetSdlMethod = true;
            try {
                sdl_getWindowFlags = (Delegate)typeof(GameWindow).Assembly.GetType("Sdl+Window").GetField("GetWindowFlags", BindingFlags.Static | BindingFlags.Public).GetValue(null);
                // A trial call makes an invocation failure show up once here, where it is logged
                // and sent to Sentry. If it fails again later, the error is swallowed and the
                // method yields null.
                var flags = (int)sdl_getWindowFlags.DynamicInvoke(game.Window.Handle);
                Log.Line("GetWindowFlags: OK");
            }
            catch(Exception e) {
                Log.Line("GetWindowFlags: ERROR");
                Log.Line("Falling back on default IsActive behavior");
                Log.Line(e);
                SentrySdk.CaptureException(e);
            }
        }

        if(sdl_getWindowFlags is not null) {
            try {
                var flags = (int)sdl_getWindowFlags.DynamicInvoke(game.Window.Handle);
                int SDL_WINDOW_INPUT_FOCUS = 0x0000_0200;
                return (flags & SDL_WINDOW_INPUT_FOCUS) != 0;
            }
            catch { }
        }

        return null;
    }
}
