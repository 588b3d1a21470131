/// <summary>
/// Kind of blast a Box sends with OnExplode. Boxes of the default kinds (none, headOnlyStone) only
/// break under a stoneExplode, so an ordinary blast comes first as the default.
/// </summary>
public enum ExplodeType
{
    normalExplode = 0,
    stoneExplode = 1
}
