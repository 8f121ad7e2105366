/*
 * Gives scene UI elements such as buttons parameterless entry points into the AdsManager
 * singleton, each method forwarding one call to AdsManager.Instance. For purchases,
 * PurchaseProduct subscribes a result handler before starting the purchase, and that handler
 * unsubscribes itself when it runs.
 */
using UnityEngine;

public class AdsTestManager : MonoBehaviour 
{
	public void ShowBanner()
	{
		AdsManager.Instance.ShowBanner();
	}
	public void ShowAdmobInterstitial()
	{
        // The field is passed by ref, so AdsManager can read and write onLoadingInterstitial
        // itself, not a copy.
        AdsManager.Instance.ShowAdmobInterstetials(ref AdsManager.Instance.onLoadingInterstitial);
	}
	
	public void ShowAdmobRewardBasedVideo()
	{
		// The reward type and the amount of 100 are fixed here, so every call asks for the same
		// reward.
		AdsManager.Instance.ShowRewardedVideo (RewardType.Cash ,100);
	}

    public void EveryLoadingScreen()
    {
        AdsManager.Instance.OnLoading();
    }
    public void GamePausePanel()
    {
        AdsManager.Instance.OnGamePause();
    }
    public void GameFailPanel()
    {
        AdsManager.Instance.OnGameFail();
    }
    public void GameCompletePanel()
    {
        AdsManager.Instance.OnGameComplete();
    }
    public void MoreGameExitPanel()
    {
        AdsManager.Instance.OnMoreGames();
    }
    public void ExitGamePanel()
    {
        AdsManager.Instance.OnExitScreen();
    }
    public void ReplayButton()
    {
        AdsManager.Instance.OnReplayButton();
    }    
    public void HomeButton()
    {
        AdsManager.Instance.OnHomeButton();
    }
    public void SettingsGamePanel()
    {
        AdsManager.Instance.OnSettingsScreen();
    }
    public void PurchaseProduct(string InAppID)
    {
        // Subscribing before the purchase starts means a result raised during PurchaseProduct
        // still reaches the handler. Each call adds one subscription, and each handler run removes
        // one.
        AdsManager.Instance.OnItemPurchased += new AdsManager.OnInappItemPurchase(Instance_OnItemPurchased);
        AdsManager.Instance.PurchaseProduct(InAppID);
    }
    void Instance_OnItemPurchased(bool _result, string _productID)
    {
        // Logs the product ID whether _result is true or false, then lets go of the result event.
        AdsManager.Instance.OnItemPurchased -= Instance_OnItemPurchased;
        Debug.Log("Purchaed " + _productID);
    }
    public void GetLocalizedPrice(string InAppID)
    {
        Debug.Log(AdsManager.Instance.GetLocalizedPrice(InAppID));
    }
    public void ShowRateUsPopUp()
    {
        AdsManager.Instance.ShowRateUsPopUp();
    }
    public void ShowRemoveAdsPopUp()
    {
        AdsManager.Instance.ShowRemoveAdsPopUp();
    }
	/// <summary>
	/// Calls the same AdsManager method as ShowRateUsPopUp.
	/// </summary>
	public void ShowRateUsDialog()
    {
        AdsManager.Instance.ShowRateUsPopUp();        
    }
	 /// <summary>
	 /// Calls the same AdsManager method as ShowRemoveAdsPopUp.
	 /// </summary>
	 public void ShowRemoveAdsDialog()
    {
        AdsManager.Instance.ShowRemoveAdsPopUp();        
    }
	//Adcolony Video

	public void PlayAdcolonyAd(){
    }
}
