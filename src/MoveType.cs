/// <summary>
/// Which of its two directions a MoveBOX row moves in (MoveBOX tests for 0; the other flips it).
/// </summary>
public enum MoveType
{
    正向 = 0,
    反向 = 1
}
