/// <summary>
/// Which way a MonsterJumpControl monster moves first: up or down.
/// </summary>
public enum FirstDirection
{
    上 = 0,
    下 = 1
}
