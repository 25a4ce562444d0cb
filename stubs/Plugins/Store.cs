// Stand-in for the device billing store behind IAP and the push service behind c2dm: no purchase is paid, nothing is registered.
using System;

public static class BillingStore
{
	// productId -> the store's AddCashItem text "itemNo|productId|signature"; item number -1 is a cancelled purchase.
	// Only a test's own code sets another answer.
	public static Func<string, string> answerFor = productId => "-1|" + productId + "|";

	public static void RequestPurchase(string productId, Action<string> answer)
	{
		answer(answerFor(productId));
	}
}

public static class PushService
{
	// Registers nothing; answers the plain result code "0".
	public static void Register(string nickname, Action<string> answer)
	{
		answer("0");
	}
}
