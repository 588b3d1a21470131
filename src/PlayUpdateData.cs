/// <summary>
/// One Level element of Levels.xml as its attribute strings: the experience needed to reach it and
/// the rewards PlayUpdatePanel gives. A struct, so PlayerUpdate fills its array in place.
/// </summary>
public struct PlayUpdateData
{
    public string Level;
    public string NeedExp;
    public string gold;
    public string diamond;
    public string pineapple;
    public string strawberry;
    public string banana;
    public string watermelon;
}
