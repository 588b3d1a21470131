/// <summary>
/// Kind of a Ball: a round ball rides weightless bounces and hits boxes as OnRoundBall, a spinning
/// ball as OnSpinBall.
/// </summary>
public enum BallType
{
    roundBall = 0,
    spinBall = 1
}
