/// <summary>
/// Plain data record pairing a page id and gift id with a time value.
/// </summary>
public class PageShowGiftTime
{
    public int pageId;
    public int giftId;
    public int time;
}
