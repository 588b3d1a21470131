// One prize a chest can give: count of the item itemId (a UICurrencyType value).
public class LotteryAward
{
	public int itemId;
	public int count;
	public int rate;

	public LotteryAward(int itemId, int count, int rate)
	{
		this.itemId = itemId;
		this.count = count;
		this.rate = rate;
	}
}
