/// <summary>
/// Type of Box.groundType; no member is named and nothing reads the field.
/// </summary>
public enum BoxGroundType
{
}
