// Stand-in for the app store's billing service, written for this project: there is no store here,
// so every purchase answers unpaid. Only a test's own call may set TestAnswerPaid.
using System;
using UnityEngine;

public static class BillingService
{
    public static bool TestAnswerPaid;

    public static void Purchase(string productId, Action<bool> onResult)
    {
        Debug.Log("Billing: " + productId + (TestAnswerPaid ? " paid" : " unpaid"));
        onResult(TestAnswerPaid);
    }
}
