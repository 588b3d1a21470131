/*
 * Enable rule: 0 does nothing, 1 enables the object and then plays.
 */
namespace AnimationOrTween
{
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1
    }
}
