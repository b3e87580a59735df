/// <summary>
/// Forward declaration of the enums. This enables other scripts to simply access properties,
/// such as AnimationOrTween.Direction, without requiring AnimationOrTween namespace.
/// </summary>

namespace AnimationOrTween
{
    /// <summary>
    /// Events that can start a tween.
    /// </summary>
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }

    /// <summary>
    /// The values are -1, 0 and 1, so they can be used as a sign.
    /// </summary>
    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }

    public enum DisableCondition
    {
        /// <summary>
        /// Signs match Direction: the object is disabled after playing in that direction.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
