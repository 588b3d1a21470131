/// <summary>
/// Plain data record describing a gift: id, name, price text, description, payment id.
/// </summary>
public class GiftConfig
{
    public int id;
    public string name;
    public string price;
    public string giftdesc;
    public int payId;
}
