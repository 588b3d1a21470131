/// <summary>
/// Path endpoint modes numbered 0 to 2; AUTOCLOSED sits between AUTO and EXPLICIT.
/// </summary>
public enum eEndPointsMode
{
    AUTO = 0,
    AUTOCLOSED = 1,
    EXPLICIT = 2
}
