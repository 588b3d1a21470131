/// <summary>
/// A time range in seconds for FireShiZhuControl; each interval or burn is drawn between the two.
/// </summary>
[System.Serializable]
public class FireDuration
{
    public float MinFireDuration;
    public float MaxFireDuration;
}
