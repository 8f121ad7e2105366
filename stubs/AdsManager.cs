// Stand-in for the ad networks and the app store (not their code): no ad is shown, each request is
// logged; a rewarded video counts as watched and pays its reward; a purchase always answers unpaid.
using UnityEngine;

public enum RewardType { Cash, Gold }

public class AdsManager : MonoBehaviour
{
    public delegate void OnInappItemPurchase(bool result, string productID);
    public event OnInappItemPurchase OnItemPurchased;
    public bool onLoadingInterstitial;

    /// <summary>The AdsManager in the scene, null while there is none.</summary>
    public static AdsManager Instance { get { return FindObjectOfType<AdsManager>(); } }

    void Ad(string placement) { Debug.Log("AdsManager stand-in: no ad shown for " + placement); }

    public void ShowBanner() { Ad("banner"); }
    public void HideBanner() { Ad("hide banner"); }
    public void ShowAdmobInterstetials(ref bool onLoading) { Ad("interstitial"); onLoading = false; }
    public void OnLoading() { Ad("loading screen"); }
    public void OnGamePause() { Ad("game pause"); }
    public void OnGameFail() { Ad("game fail"); }
    public void OnGameComplete() { Ad("game complete"); }
    public void OnMoreGames() { Ad("more games"); }
    public void OnExitScreen() { Ad("exit screen"); }
    public void OnReplayButton() { Ad("replay button"); }
    public void OnHomeButton() { Ad("home button"); }
    public void OnSettingsScreen() { Ad("settings screen"); }
    public void ShowRateUsPopUp() { Ad("rate us pop-up"); }
    public void ShowRemoveAdsPopUp() { Ad("remove ads pop-up"); }

    public void ShowRewardedVideo(RewardType type, int amount)
    {
        string key = type == RewardType.Cash ? "total_cash" : "total_gold";
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + amount);
        Debug.Log("AdsManager stand-in: rewarded video watched, " + amount + " " + type + " added");
    }

    public void PurchaseProduct(string productID)
    {
        Debug.Log("AdsManager stand-in: " + productID + " not paid");
        if (OnItemPurchased != null) OnItemPurchased(false, productID);
    }

    public string GetLocalizedPrice(string productID) { return ""; }
}
