// Stand-in for Prime31's Google Play billing plug-in (IABAndroid, IABAndroidManager). There is no
// store here: init answers that billing is not supported and a purchase is never paid. Only a
// test may make the store answer, through the manager's message methods.
using System;
using UnityEngine;

public static class IABAndroid
{
    public static void init(string publicKey) { new IABAndroidManager().billingSupported("false"); }
    public static void purchaseProduct(string productId) { Debug.Log("IABAndroid: no store here, " + productId + " is not bought"); }
    public static void stopBillingService() { }
}

/// <summary>Receives the store's messages and raises them as events.</summary>
public class IABAndroidManager : MonoBehaviour
{
    public static event Action<bool> billingSupportedEvent;
    public static event Action<string> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<string> purchaseCancelledEvent;

    public void billingSupported(string supported) { billingSupportedEvent?.Invoke(supported == "true"); }
    public void purchaseSucceeded(string productId) { purchaseSucceededEvent?.Invoke(productId); }
    public void purchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
    public void purchaseCancelled(string error) { purchaseCancelledEvent?.Invoke(error); }
}
