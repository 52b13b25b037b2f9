/*
 * Tests how the game places its ads around screen changes: the banner, interstitials shown before
 * a screen opens, rewarded videos that grant paint charges, and the native ad. Serve starts the
 * local settings server and makes the network reachable; without it the device stays offline.
 * Output empties the printed buffer, so a bare Output() call drops what launch printed before the
 * step under test.
 */
using System.Linq;
using AlneZo;
using UnityEngine;
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void TheBannerShowsWhileAdsAreOnAndGoesWithBackOrTheAdblockPurchase()
    {
        Serve();
        Launch();
        Assert.Contains("BannerView.Show(", Output());

        GameController.instance.BackBtn();
        Assert.Contains("BannerView.Hide(", Output());
        GameController.instance.HomeBtn();
        Assert.Contains("BannerView.Show(", Output());

        // After AdblockDone(false) the banner is hidden, and a later Home prints nothing about the
        // banner at all.
        PhoenixIAP.Instance.AdblockDone(false);
        Assert.Contains("BannerView.Hide(", Output());
        GameController.instance.HomeBtn();
        Assert.DoesNotContain("BannerView", Output());
    }

    [Fact]
    public void AnInterstitialStandsBeforeTheNextScreenWhichOpensWhenItCloses()
    {
        Serve();
        Launch();
        Output();

        HomeScript.Instance.DrawerSideMenuClick(1);
        Assert.Contains("InterstitialAd.Show(", Output());
        Assert.True(HomeScript.Instance.Pages[1].activeSelf);

        // Opening and closing the offer each put an interstitial first, and the panel state
        // checked after each shows the screen change still happened.
        OfferScript.Instance.ShowOfferUI();
        Assert.Contains("InterstitialAd.Show(", Output());
        Assert.True(OfferScript.Instance.OfferPanel.activeSelf);

        OfferScript.Instance.CloseOfferUI();
        Assert.Contains("InterstitialAd.Show(", Output());
        Assert.False(OfferScript.Instance.OfferPanel.activeSelf);
    }

    [Fact]
    public void WithNoInterstitialReadyTheScreenOpensAtOnce()
    {
        Serve();
        Launch();
        // The home panel is hidden by hand so that ShowHomeUI has to reopen it; the check is that
        // it does so with no interstitial printed.
        PhoenixAdsModel.InterIntervalSec = 30;
        HomeScript.Instance.HomePanel.SetActive(false);
        Output();

        HomeScript.Instance.ShowHomeUI(false);

        Assert.DoesNotContain("InterstitialAd.Show(", Output());
        Assert.True(HomeScript.Instance.HomePanel.activeSelf);
    }

    [Fact]
    public void AWatchedVideoGivesPaintCharges()
    {
        Serve();
        Launch();

        GameController.instance.PaintBtn();

        Assert.Contains("RewardedAd.Show(", Output());
        Assert.Equal("5", DatabaseScript.GetDataWithoutKey(Constants.PAINT_COUNT, "0"));
        Assert.Equal("5", GameController.instance.PaintValuetext.text);
        Assert.True(GameController.instance.paintBtn.activeSelf);
        Assert.False(GameController.instance.VideoBtn.activeSelf);
        Assert.Equal(PhoenixAdsModel.VideoType.None, PhoenixAdsModel.VType);
    }

    [Fact]
    public void OfflineAVideoAsksForTheInternet()
    {
        // There is no Serve here, so the constructor's NotReachable stays and the video asks for
        // the internet instead of playing; the count keeps its default 0.
        Launch();

        GameController.instance.PaintBtn();

        Assert.Contains("ShowAlert(" + GlobalConst.DInternet + ", " + GlobalConst.kNetMsg, Output());
        Assert.Equal("0", DatabaseScript.GetDataWithoutKey(Constants.PAINT_COUNT, "0"));
    }

    [Fact]
    public void WithoutAGoogleVideoTheUnityOneRewards()
    {
        // With the Google video id blanked in the settings reply, the Unity Ads rewarded video
        // plays and still grants 5.
        Serve(body => body.Replace(ColorData.GoogleTestAndroidVideoId, string.Empty));
        Launch();

        GameController.instance.PaintBtn();

        Assert.Contains("[UnityAds] Show(rewardedVideo) Finished", Output());
        Assert.Equal("5", DatabaseScript.GetDataWithoutKey(Constants.PAINT_COUNT, "0"));
    }

    [Fact]
    public void WithNoVideoReadyTheWaitMessageShows()
    {
        Serve(body => body.Replace(ColorData.GoogleTestAndroidVideoId, string.Empty).Replace("1000000", string.Empty));
        Launch();

        GameController.instance.PaintBtn();

        Assert.Contains("ShowAlert(" + GlobalConst.kOopsTitle + ", " + GlobalConst.kWaitVideoMsg, Output());
    }

    [Fact]
    public void TheNativeAdIsNotRequestedWithoutAnId()
    {
        Serve();
        Launch();
        var native = new GameObject("NativeAd").AddComponent<PhoenixNativeAds>();
        native.type = PhoenixAdsModel.NativeAdsType.OneTime;
        Output();

        // After Engine.Run(61), the Google native id is still empty and nothing mentioning
        // AdLoader was printed.
        native.RequestBanner();
        Engine.Run(61);

        Assert.Equal(string.Empty, PhoenixAds.Instance.CurrentAdsId(PhoenixAdsModel.AdsType.Native, PhoenixAdsModel.AdNetwork.Google));
        Assert.DoesNotContain("AdLoader", Output());
    }
}
