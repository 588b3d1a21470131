/// <summary>
/// Which side of a FireShiZhuControl pillar fires: left, right or both.
/// </summary>
public enum FireDirection
{
    左边 = 0,
    右边 = 1,
    同时 = 2
}
