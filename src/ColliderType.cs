/// <summary>
/// Kind of monster (or pillar obstacle) a monster trigger or check collider belongs to.
/// </summary>
public enum ColliderType
{
    旧版普通怪 = 0,
    串串怪物 = 1,
    飞行怪物 = 2,
    蓝胖子怪物 = 3,
    射击怪物 = 4,
    跳跃小火球怪物 = 5,
    石柱障碍物 = 6
}
