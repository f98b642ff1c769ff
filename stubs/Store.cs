// Stand-in for the app store's billing service: every purchase answers unpaid. Only a test's own
// call sets answerPaid to make it pay.
using System;
using UnityEngine;

public static class Store
{
	public static bool answerPaid;

	public static void Purchase(string productId, Action<bool> callback)
	{
		Debug.Log("store purchase " + productId + (answerPaid ? " paid" : " unpaid"));
		callback(answerPaid);
	}
}
