// Stand-in for the studio's ad, billing and rating SDK (SDKManager, SDKComponent,
// RatemeLevelHandler, MoreGameButton, RatemeButton). No ad, store or prompt is shown: requests are
// logged and counted, and billing answers unpaid unless a test's own call sets answersPaid.
using System;
using UnityEngine;

public class SDKManager
{
    public enum InterstitialAdsType
    {
        InterstitialHouseAd
    }

    private static SDKManager instance;

    /// <summary>Interstitial requests made while interstitials were allowed.</summary>
    public int interstitialRequests;
    public bool interstitialsClosed;
    /// <summary>Set only by a test's own call; the store otherwise answers unpaid.</summary>
    public bool answersPaid;

    public static SDKManager Instance()
    {
        if (instance == null) instance = new SDKManager();
        return instance;
    }

    public void ShowInterstitialAds(InterstitialAdsType type)
    {
        if (interstitialsClosed) return;
        interstitialRequests++;
        Debug.Log("SDK: interstitial " + type + " requested, none shown");
    }

    public void CloseAdMobeInterstitialAllTheTime() { interstitialsClosed = true; }

    public void BillItem(SDKComponent buyer, string itemId)
    {
        Debug.Log("SDK: bill " + itemId + (answersPaid ? ": paid" : ": unpaid"));
        if (answersPaid) buyer.BuySucceeded();
    }
}

public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }
}

public class RatemeLevelHandler
{
    private static readonly RatemeLevelHandler instance = new RatemeLevelHandler();

    public static RatemeLevelHandler GetInstance() { return instance; }

    /// <summary>Shows no prompt and calls back, as the prompt does when it closes.</summary>
    public void CompleteLevel(string level, Action onClose)
    {
        Debug.Log("SDK: rate prompt for level " + level + " closed");
        onClose();
    }
}

public static class MoreGameButton
{
    public static void OpenMoreGames(bool inApp, string url) { Debug.Log("SDK: open more games"); }
}

public static class RatemeButton
{
    public static void ShowGameRatePage() { Debug.Log("SDK: open the rate page"); }
}
