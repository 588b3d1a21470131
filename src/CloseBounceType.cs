/// <summary>
/// What entered a CloseWeightlessnessBounceTrigger: nothing it handles, the player or a round ball.
/// </summary>
public enum CloseBounceType
{
    None = 0,
    Player = 1,
    RoundBall = 2
}
