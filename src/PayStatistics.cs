using ZPStudio;

// The player's payment totals that the platform's pages are told about (AldeniaSDK.UpdatePlayer).
public class PayStatistics : TSingleton<PayStatistics>
{
	public int DailyPay;
	public int TotalPrice;
}
