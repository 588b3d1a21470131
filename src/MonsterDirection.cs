/// <summary>
/// Side of the monster the player is on, set by MonsterBase: 左侧 when the player is to its left,
/// 右侧 when to its right. The fly and shoot monsters read it as the monster's side of the player:
/// 右边 is the monster standing on the player's right, which is the same state as 左侧.
/// </summary>
public enum MonsterDirection
{
    左侧 = 0,
    右侧 = 1,
    右边 = 左侧
}
