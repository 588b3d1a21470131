/// <summary>
/// Path wrap behaviour: play once (0) or loop (1).
/// </summary>
public enum eWrapMode
{
    ONCE = 0,
    LOOP = 1
}
