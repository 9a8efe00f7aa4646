// Stand-in for the payment SDK, written from its callers in this project: answers "not paid" unless a test set it.
using System;
using UnityEngine;

public static class PaySDK
{
    private static bool sPaid;

    public static void SetPaidForTest(bool paid)
    {
        sPaid = paid;
    }

    public static void Pay(int productId, Action<bool> done)
    {
        Debug.Log("PaySDK.Pay " + productId + " -> " + (sPaid ? "paid" : "not paid"));
        if (done != null)
        {
            done(sPaid);
        }
    }
}
