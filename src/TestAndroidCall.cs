using Polymer;
using UnityEngine;

/// <summary>
/// On "SDKCallBackObj": the game's side of the phone SDK. It asks for ads, sharing, sign-in and
/// events, and takes the SDK's answers: a rewarded video watched to the end sets
/// GameManager.isPlayAds, and its close runs what GameManager.videoInt asked for; an
/// interstitial's close may open the sign-in panel.
/// </summary>
public class TestAndroidCall : MonoBehaviour
{
    //事件统计
    public static string newYinDao = "newYinDao";
    public static string shopADSToken = "shopADS";
    public static string shopCois1Token = "shopCoins1";
    public static string shopCois2Token = "shopCoins2";

    public void send(string token)
    {
        PolyBaseApi.logEvent(token);
    }

    public void PlayerReward()
    {
        PolyBaseApi.showRewardVideo(OnRewardWatched, OnRewardClosed);
    }

    public void PlayerInterstitial()
    {
        PolyBaseApi.showInterstitial(OnInterstitialClosed);
    }

    public void facebookShare(string title, string text)
    {
        PolyBaseApi.share(title, text);
    }

    /// <summary>
    /// Signs in again after a failed login; the arguments are not used.
    /// </summary>
    public void logFaceBook(string userName, string userId)
    {
        PolyBaseApi.login();
    }

    public void Remove_Click()
    {
        PolyBaseApi.removeAds();
    }

    private void OnRewardWatched()
    {
        GameManager.isPlayAds = true;
    }

    /// <summary>
    /// 0: gold for a video, 1: the collectible's doubled award, 2: continue the run. FightUI keeps
    /// the first two private, so they are reached by message.
    /// </summary>
    private void OnRewardClosed()
    {
        switch (GameManager.videoInt)
        {
            case 0:
                TipsManager.Instance.FightUI.SendMessage("lookVideoGold");
                break;
            case 1:
                TipsManager.Instance.FightUI.SendMessage("AdsEndGetEscapeDoubleGold");
                break;
            case 2:
                TipsManager.Instance.FightUI.AdsEndContinueGame();
                break;
        }
    }

    private void OnInterstitialClosed()
    {
        TipsManager.Instance.FightUI.SendMessage("AdsEndEndGameSignInShow");
    }
}
