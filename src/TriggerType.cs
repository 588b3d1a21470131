/// <summary>
/// What set a Box off: a head hit from below, a step on top, a blast, or a round or spinning ball.
/// </summary>
public enum TriggerType
{
    head = 0,
    step = 1,
    explode = 2,
    roundBall = 3,
    spinBall = 4
}
