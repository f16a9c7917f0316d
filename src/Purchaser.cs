using System;
using Polymer;
using UnityEngine;

/// <summary>
/// On "SDKCallBackObj": in-app purchases through the SDK. The store's answer comes back through
/// OnBackPay, which the caller sets before Pay; code 1 is failure.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public Action<int, string> OnBackPay;

    public void Pay(string productId)
    {
        PolyBaseApi.pay(productId, BackPay);
    }

    public void RestoreIap()
    {
        PolyBaseApi.restorePurchases(BackPay);
    }

    private void BackPay(int code, string msg)
    {
        if (OnBackPay != null)
        {
            OnBackPay(code, msg);
        }
    }
}
