/// <summary>
/// What a Box is and so how it reacts to head hits, steps, balls and blasts (see Box.cs).
/// </summary>
public enum BoxType
{
    none = 0,
    breakableBox = 1,
    explodableBox = 2,
    stone = 3,
    bombStone = 4,
    headOnlyStone = 5,
    randomBox = 6
}
