using UnityEngine.Events;
using ZPStudio;

// Starts a real-money purchase: asks the payment SDK, hands the result to PaymentHandle (which grants or rolls
// back), logs a paid charge, then tells the caller. successAction runs inside OnPaymentSuccess, after the grant.
public class PaymentManager : TSingleton<PaymentManager>
{
	public delegate void PaymentCallback(ChargeID chargeId, bool isSuccess, object data);

	public void StartPayment(ChargeID chargeId, PaymentCallback callback = null, object data = null, UnityAction successAction = null)
	{
		bool paid = PaymentSDK.getInstance().pay((int)chargeId);
		if (paid)
		{
			PaymentHandle.OnPaymentSuccess(chargeId, successAction);
			LogSender.Instance.sendPaymentLog(chargeId);
		}
		else
		{
			PaymentHandle.OnPaymentFailed(chargeId);
		}
		if (callback != null)
			callback(chargeId, paid, data);
	}
}
