/*
 * Disable rule whose sign matches Direction: -1 reverse, 0 never, 1 forward.
 */
namespace AnimationOrTween
{
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1
    }
}
