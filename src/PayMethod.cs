// How a price is paid; 0 is real money (DieOverPanel2 starts a payment for the revive when DeadContinue is 0).
public enum PayMethod
{
	Diamond = 1
}
