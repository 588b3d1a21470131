/// <summary>
/// Coin kinds with explicit values 0 to 2, independent of member order.
/// </summary>
public enum eCoinType
{
    gold = 0,
    silver = 1,
    big_coin = 2
}
