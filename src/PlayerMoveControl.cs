/// <summary>
/// Direction held on the play panel's move buttons.
/// </summary>
public enum PlayerMoveControl
{
    Stop = 0,
    Left = 1,
    Right = 2
}
