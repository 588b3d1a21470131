/// <summary>
/// Path orientation choices: follow the nodes (0) or the path tangent (1).
/// </summary>
public enum eOrientationMode
{
    NODE = 0,
    TANGENT = 1
}
