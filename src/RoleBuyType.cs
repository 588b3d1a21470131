// A hero's payType: coins and diamonds are UICurrencyType values (the price is then payID), Pay is real money (payID is the ChargeID).
public enum RoleBuyType
{
	Diamond = 1,
	Coin = 2,
	Pay = 3
}
