// Stand-in for the platform's payment SDK: there is no store, network or Java here, so every purchase is answered unpaid. Only test code may set AnswerPaid to true, to try the paid path.
using System;

public class PaymentSDK
{
	public static bool AnswerPaid;

	static PaymentSDK instance;

	public static PaymentSDK getInstance()
	{
		if (instance == null)
			instance = new PaymentSDK();
		return instance;
	}

	public bool isHaveInternet
	{
		get { return false; }
	}

	// Asks for the purchase of the charge id; true when it was paid.
	public bool pay(int chargeId)
	{
		Console.WriteLine("PaymentSDK: charge " + chargeId + (AnswerPaid ? " paid" : " unpaid"));
		return AnswerPaid;
	}

	public string getHelpStr()
	{
		return "Help comes from the payment SDK, which is absent here.";
	}

	public string getAboutStr()
	{
		return "About comes from the payment SDK, which is absent here.";
	}

	public int getVersionCode()
	{
		return 1;
	}
}
