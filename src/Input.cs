/*
 * Polls keyboard, mouse and the first gamepad once per frame through BeforeUpdate, which has to
 * run before game code reads input, and keeps the results in static fields and sets the rest of
 * the game reads. Each device has a held set plus a newly-pressed set that gets a button only on
 * the frame it goes from up to down, so callers can tell a press from a hold. Keyboard or mouse
 * activity turns gamepadIsActiveInput off, and a fresh gamepad press turns it on; that flag picks
 * the icon platform and whether rumble is sent. GetKeyDown and GetGpDown in consuming mode share
 * one flag, so at most one consuming press per frame reports true.
 */
using System.Text.RegularExpressions;
using ImGuiNET;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

public class Input
{
    /// <summary>
    /// Window-space mouse position and the previous frame's value; the Pixels pair holds the same
    /// point mapped into game resolution.
    /// </summary>
    public static Vec lastMousePos = new Vec();
    public static Vec mousePosition = new Vec();
    public static Vec lastMousePosPixels = new Vec();
    public static Vec mousePositionPixels = new Vec();

    public static bool mouseLeft;
    public static bool mouseRight;
    /// <summary>
    /// The Down and Up flags are true only on the frame a button changes state, while mouseLeft and
    /// mouseRight track the held state.
    /// </summary>
    public static bool mouseLeftDown;
    public static bool mouseRightDown;
    public static bool mouseLeftUp;
    public static bool mouseRightUp;

    public static bool shift;
    public static bool ctrl;
    public static bool alt;

    /// <summary>
    /// scrollYAccum keeps the last cumulative wheel value, so scrollY is only this frame's change.
    /// </summary>
    public static double scrollYAccum;
    public static double scrollY;

    public static Vec leftStick = new Vec();
    public static Vec rightStick = new Vec();
    public static Vec leftStickLast = new Vec();
    public static Vec rightStickLast = new Vec();

    // do 4-way simulated controller input for the dpad so it can be used in ui elements like lists
    public static Btn? leftAnalogStickToDpad;
    /// <summary>
    /// Previous frame's stick direction, used to release the simulated dpad for one frame after the
    /// stick returns to centre.
    /// </summary>
    public static Btn? leftAnalogStickToDpadLast;

    /// <summary>
    /// Both are cleared whenever keyboard or mouse input takes over from the gamepad.
    /// </summary>
    public static UIKey? currentGpKey = null;
    public static UIKey? lastGpKeyBeforeMenu = null;

    private static readonly HashSet<Keys> keys = new();
    private static readonly HashSet<Keys> keysDown = new();
    private static readonly HashSet<Btn> gp = new();
    private static readonly HashSet<Btn> gpDown = new();

    /// <summary>
    /// Reset at the start of each BeforeUpdate, and shared by keyboard and gamepad consuming
    /// queries.
    /// </summary>
    private static bool consumedOneGlobalButtonThisFrame = false;

    /// <summary>
    /// Starts as FeatureFlags.NX, then follows whichever device was used last.
    /// </summary>
    public static bool gamepadIsActiveInput = FeatureFlags.NX;

    /// <summary>
    /// Trigger pull and stick magnitude, both on a 0..1 scale, must reach 0.5 to count as pressed.
    /// </summary>
    const double TRIGGER_THRESHOLD = 0.5;
    const double STICK_THRESHOLD = 0.5;

    /// <summary>
    /// Matched case-insensitively against the controller's display name to choose button icons.
    /// </summary>
    static Regex xbox_rex = new Regex("xbox", RegexOptions.IgnoreCase);
    static Regex nx_rex = new Regex("(nintendo|switch)", RegexOptions.IgnoreCase);
    static Regex ps_rex = new Regex("(playstation|sony)", RegexOptions.IgnoreCase);

    public static GamePadState gamepad;
    public static string? gamepadDisplayName;
    public static Platform? gamepadCapsDetectedPlatform;

    /// <summary>
    /// Current vibration strength. Rumble raises it and UpdateGamepad decays it toward 0.
    /// </summary>
    public static double rumble;


    public static bool GetKeyHeld(Keys key)
    {
        return keys.Contains(key);
    }
    /// <summary>
    /// With consume left true, the first key found pressed this frame claims the frame, and any
    /// later consuming GetKeyDown or GetGpDown call returns false, even for a different key. Pass
    /// false to peek without claiming.
    /// </summary>
    public static bool GetKeyDown(Keys key, bool consume = true)
    {
        if (!consume)
            return keysDown.Contains(key);
        if (consumedOneGlobalButtonThisFrame)
            return false;
        bool got = keysDown.Contains(key);
        if (got)
            consumedOneGlobalButtonThisFrame = true;
        return got;
    }
    public static bool GetGpHeld(Btn btn)
    {
        return gp.Contains(btn);
    }
    /// <summary>
    /// Uses the same consume flag as GetKeyDown, so a keyboard press already taken this frame
    /// blocks gamepad presses too.
    /// </summary>
    public static bool GetGpDown(Btn btn, bool consume = true)
    {
        if (!consume)
            return gpDown.Contains(btn);
        if (consumedOneGlobalButtonThisFrame)
            return false;
        bool got = gpDown.Contains(btn);
        if (got)
            consumedOneGlobalButtonThisFrame = true;
        return got;
    }

    /// <summary>
    /// When the window lacks focus, no device is polled and the keyboard and mouse state is
    /// cleared, so no press carries over into the unfocused frames.
    /// </summary>
    public static void BeforeUpdate(G g)
    {
        consumedOneGlobalButtonThisFrame = false;
        if (MG.inst.IsActiveFix)
        {
            UpdateKeyboard();
            UpdateMousePos(g);
            UpdateMouseButtons();
            UpdateGamepad(g);
        }
        else
        {
            FrameWithoutFocus();
        }
    }

    /// <summary>
    /// The held gamepad set is left as it is here. Keyboard-held, mouse state and the newly-pressed
    /// key and gamepad sets are cleared.
    /// </summary>
    private static void FrameWithoutFocus()
    {
        keys.Clear();
        keysDown.Clear();
        gpDown.Clear();
        mouseRight = false;
        mouseLeft = false;
        mouseLeftDown = false;
        mouseRightDown = false;
        mouseLeftUp = false;
        mouseRightUp = false;
        shift = false;
        ctrl = false;
        alt = false;
    }

    /// <summary>
    /// Volume keys are skipped so they neither register as input nor switch away from gamepad mode.
    /// </summary>
    static bool IgnoreKey(Keys k)
    {
        return k == Keys.VolumeDown || k == Keys.VolumeUp || k == Keys.VolumeMute;
    }

    private static void UpdateKeyboard()
    {
        // In debug builds, when ImGui wants the keyboard the method returns before polling,
        // leaving the previous frame's key sets untouched.
        if (FeatureFlags.Debug)
        {
            ImGuiIOPtr io = ImGui.GetIO();
            if (io.WantCaptureKeyboard)
                return;
        }
        KeyboardState st = Keyboard.GetState();

        // New presses are found by comparing against keys, which still holds last frame's set at
        // this point, so keys must be rebuilt only after this loop.
        keysDown.Clear();
        // newly pressed keys this frame
        foreach (Keys k in st.GetPressedKeys())
        {
            if (IgnoreKey(k)) continue;
            // Each frame a non-ignored key is held switches input back to keyboard and mouse.
            SetGamepadActive(false);
            if (!keys.Contains(k))
                keysDown.Add(k);
        }

        keys.Clear();
        foreach (Keys k in st.GetPressedKeys())
        {
            if (IgnoreKey(k)) continue;
            keys.Add(k);
        }

        shift = GetKeyHeld(Keys.LeftShift) || GetKeyHeld(Keys.RightShift);
        ctrl = GetKeyHeld(Keys.LeftControl) || GetKeyHeld(Keys.RightControl);
        alt = GetKeyHeld(Keys.LeftAlt) || GetKeyHeld(Keys.RightAlt);
    }

    /// <summary>
    /// Turning gamepad input off also forgets the remembered gamepad UI keys.
    /// </summary>
    static void SetGamepadActive(bool isActive)
    {
        gamepadIsActiveInput = isActive;
        if (!isActive)
        {
            lastGpKeyBeforeMenu = currentGpKey = null;
        }
    }

    static void UpdateMouseButtons()
    {
        if (FeatureFlags.Debug)
        {
            ImGuiIOPtr io = ImGui.GetIO();
            if (io.WantCaptureMouse)
                return;
        }
        MouseState mouse = Mouse.GetState();

        mouseLeftDown = false;
        mouseRightDown = false;
        mouseLeftUp = false;
        mouseRightUp = false;

        // MonoGame's ScrollWheelValue is cumulative, so the difference gives this frame's scroll;
        // for example 360 then 480 gives 120.
        scrollY = mouse.ScrollWheelValue - scrollYAccum;

        scrollYAccum = mouse.ScrollWheelValue;

        if (mouse.LeftButton == ButtonState.Pressed)
        {
            SetGamepadActive(false);
            // mouseLeft still holds the previous frame's state here, so mouseLeftDown is set only
            // on the first pressed frame.
            if (!mouseLeft)
            {
                mouseLeftDown = true;
            }
            mouseLeft = true;
        }
        else
        {
            // Releasing after a held frame raises mouseLeftUp for exactly one frame.
            if (mouseLeft)
                mouseLeftUp = true;
            mouseLeft = false;
        }

        if (mouse.RightButton == ButtonState.Pressed)
        {
            SetGamepadActive(false);
            if (!mouseRight)
            {
                mouseRightDown = true;
            }
            mouseRight = true;
        }
        else
        {
            if (mouseRight)
                mouseRightUp = true;
            mouseRight = false;
        }
        if (scrollY != 0)
        {
            SetGamepadActive(false);
        }
    }

    /// <summary>
    /// Also called by BeforeUpdate. The pixel position uses the inverse of the game's mouse matrix
    /// to map window coordinates into game-resolution pixels.
    /// </summary>
    public static void UpdateMousePos(G g)
    {
        if (FeatureFlags.Debug)
        {
            ImGuiIOPtr io = ImGui.GetIO();
            if (io.WantCaptureMouse)
                return;
        }
        MouseState mouse = Mouse.GetState();
        lastMousePos = mousePosition;
        mousePosition = new Vec(mouse.X, mouse.Y);
        Vector2 gameRes = Vector2.Transform(new Vector2(mouse.X, mouse.Y), Matrix.Invert(g.GetMouseMatrix()));
        lastMousePosPixels = mousePositionPixels;
        mousePositionPixels = new Vec(gameRes.X, gameRes.Y);
    }

    /// <summary>
    /// A button goes into gpDown only when it was not already held, which is what makes gpDown mean
    /// newly pressed this frame.
    /// </summary>
    static void SetGpButton(Btn btn, bool isDown)
    {
        if (isDown)
        {
            if (!gp.Contains(btn))
                gpDown.Add(btn);
            gp.Add(btn);
        }
        else
            gp.Remove(btn);
    }

    /// <summary>
    /// Reads player one's pad, sends rumble, maps sticks and buttons into the gp sets, and updates
    /// the icon platform. When no pad is connected, all gamepad state is cleared and gamepad mode
    /// is turned off.
    /// </summary>
    public static void UpdateGamepad(G g)
    {
        const PlayerIndex index = PlayerIndex.One;
        GamePadState state = GamePad.GetState(index);

        if (state.IsConnected)
        {
            // Capabilities are queried once per connection, since the disconnect branch resets the
            // platform to null.
            if (gamepadCapsDetectedPlatform == null)
            {
                try
                {
                    var cap = GamePad.GetCapabilities(index);
                    gamepadDisplayName = cap.DisplayName;
                    gamepadCapsDetectedPlatform = GetPlatformFromGamepad(gamepadDisplayName);
                }
                catch
                {
                    // If the capability query throws, the pad is treated as Xbox.
                    gamepadDisplayName = "xbox";
                    gamepadCapsDetectedPlatform = Platform.Xbox;
                }
            }
            gpDown.Clear();
            // Vibration is sent only when the rumble setting is on and the gamepad is the active
            // input, otherwise 0.
            float rum = (float)(g.settings.rumble && gamepadIsActiveInput ? rumble : 0);
            try
            {
                GamePad.SetVibration(index, rum, rum);
            }
            catch
            {
                // without this, we crash sometimes. i believe this is a bug in monogame on windows. this is good enough.
            }


            leftStick = new Vec(state.ThumbSticks.Left.X, state.ThumbSticks.Left.Y);
            rightStick = new Vec(state.ThumbSticks.Right.X, state.ThumbSticks.Right.Y);

            leftAnalogStickToDpad = null;
            // Direction comes from the dominant axis. For example (0.3, -0.6) has length about
            // 0.67, the vertical part is larger and y is negative, so it becomes DpDown. Equal
            // axis magnitudes fall to the vertical branch.
            if (leftStick.len() >= STICK_THRESHOLD)
            {
                Vec n = leftStick.normalized();
                if (Math.Abs(n.x) > Math.Abs(n.y))
                {
                    leftAnalogStickToDpad = n.x > 0 ? Btn.DpRight : Btn.DpLeft;
                }
                else
                {
                    leftAnalogStickToDpad = n.y < 0 ? Btn.DpDown : Btn.DpUp;
                }
            }
            // True while the stick points somewhere, and also on the single frame it returns to
            // centre, so that frame releases the simulated dpad buttons. After that the real dpad
            // takes over.
            bool stickActsAsDpad = leftAnalogStickToDpad != null || leftAnalogStickToDpad != leftAnalogStickToDpadLast;
            if (stickActsAsDpad)
            {
                SetGpButton(Btn.DpLeft, leftAnalogStickToDpad == Btn.DpLeft);
                SetGpButton(Btn.DpRight, leftAnalogStickToDpad == Btn.DpRight);
                SetGpButton(Btn.DpUp, leftAnalogStickToDpad == Btn.DpUp);
                SetGpButton(Btn.DpDown, leftAnalogStickToDpad == Btn.DpDown);
            }
            // Saved after the mapping so the next frame can spot the centre-return frame.
            leftAnalogStickToDpadLast = leftAnalogStickToDpad;


            const ButtonState down = ButtonState.Pressed;
            SetGpButton(Btn.TriggerL, state.Triggers.Left >= TRIGGER_THRESHOLD);
            SetGpButton(Btn.TriggerR, state.Triggers.Right >= TRIGGER_THRESHOLD);
            SetGpButton(Btn.BumperL, state.Buttons.LeftShoulder == down);
            SetGpButton(Btn.BumperR, state.Buttons.RightShoulder == down);
            if (!stickActsAsDpad)
            {
                SetGpButton(Btn.DpLeft, state.DPad.Left == down);
                SetGpButton(Btn.DpRight, state.DPad.Right == down);
                SetGpButton(Btn.DpUp, state.DPad.Up == down);
                SetGpButton(Btn.DpDown, state.DPad.Down == down);
            }
            SetGpButton(Btn.A, state.Buttons.A == down);
            SetGpButton(Btn.B, state.Buttons.B == down);
            SetGpButton(Btn.X, state.Buttons.X == down);
            SetGpButton(Btn.Y, state.Buttons.Y == down);
            SetGpButton(Btn.Start, state.Buttons.Start == down);
            SetGpButton(Btn.Select, state.Buttons.Back == down);

            // Btn.Any is skipped because gp may still hold it from last frame; it should reflect
            // only real buttons.
            bool isAny = false;
            foreach (var v in gp)
            {
                if (v == Btn.Any) continue;
                isAny = true;
                break;
            }
            SetGpButton(Btn.Any, isAny);

            // Any is newly down only when the first button is pressed after all were released, and
            // that switches input to the gamepad.
            if (gpDown.Contains(Btn.Any))
                SetGamepadActive(true);

            gamepad = state;
        }
        else
        {
            gamepadDisplayName = null;
            gamepadCapsDetectedPlatform = null;
            SetGamepadActive(false);
            leftStick = new Vec();
            rightStick = new Vec();

            gp.Clear();
            gpDown.Clear();
        }

        // Controller icons come from the settings override, then the detected pad, then Xbox; when
        // the gamepad is not active, mouse and keyboard icons are used.
        PlatformIcons.PLATFORM = gamepadIsActiveInput ? g.settings.controllerIcons ?? gamepadCapsDetectedPlatform ?? Platform.Xbox : Platform.MK;

        // Rumble falls by 3 per second; for example 0.6 with dt 0.1 becomes 0.3.
        rumble = Mutil.MoveTowards(rumble, 0, g.dt * 3);
    }


    /// <summary>
    /// Checks run in order, so a name matching several patterns takes the first. A null or
    /// unmatched name defaults to Xbox.
    /// </summary>
    static Platform GetPlatformFromGamepad(string displayName)
    {
        if (displayName != null)
        {
            string name = displayName;
            if (xbox_rex.IsMatch(name))
                return Platform.Xbox;
            if (nx_rex.IsMatch(name))
                return Platform.NX;
            if (ps_rex.IsMatch(name))
                return Platform.PS;
        }
        return Platform.Xbox;
    }

    /// <summary>
    /// Does nothing while tests run. Taking the max means a weaker request never cuts short a
    /// stronger one still decaying.
    /// </summary>
    public static void Rumble(double amt)
    {
        if (DB.TESTS_ARE_RUNNING)
        {
            return;
        }
        rumble = Math.Max(rumble, amt);
    }
}
