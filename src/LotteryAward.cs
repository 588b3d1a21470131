// One prize a chest can give: count of the item itemId (a UICurrencyType value); the rate argument is not kept.
public class LotteryAward
{
	public int itemId;
	public int count;

	public LotteryAward(int itemId, int count, int rate)
	{
		this.itemId = itemId;
		this.count = count;
	}
}
