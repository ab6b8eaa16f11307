/// <summary>
/// Holds one UI element's rectangle, depth, input callbacks, gamepad direction hints and hover
/// flags. Calling IsHover returns the current hover state and also sets _isHover_listen. That flag
/// alone makes the box focusable even without mouse callbacks, unless noInput is set. The mouse
/// hover sound needs a click callback and neither noInput nor noHoverSound, while the gamepad hover
/// sound is always on.
/// </summary>
public class Box
{
    public UIKey? key = null;
    public Rect rect = new Rect();
    public Rect? rectForReticle = null;
    public int depth = 0;
    public OnMouseDown? onMouseDown = null;
    public OnMouseDownRight? onMouseDownRight = null;
    public OnInputPhase? onInputPhase = null;
    public OnAfterUI? onAfterUI = null;
    public bool autoFocus;
    public bool gamepadUntargetable;
    public bool noHoverSound;
    public ReticleMode reticleMode = ReticleMode.Default;
    public UIKey? rightHint = null;
    public UIKey? leftHint = null;
    public UIKey? upHint = null;
    public UIKey? downHint = null;
    public bool noInput;
    public bool _isHover_listen = false;
    public bool _isHover = false;
    public bool IsHover()
    {
        _isHover_listen = true;
        return _isHover;
    }
    public bool IsFocusable() => !noInput && (onMouseDown is not null || onMouseDownRight is not null || _isHover_listen);
    public bool HasGamepadHoverSound() => true;
    public bool HasMouseHoverSound() => !noInput && !noHoverSound && (onMouseDown is not null || onMouseDownRight is not null);
}
