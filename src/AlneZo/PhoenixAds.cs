using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

namespace AlneZo
{
    /// <summary>
    /// Shows the banner, the interstitial between screens and the rewarded videos, with the ids and
    /// rules of PhoenixAdsModel. Banner and interstitial show only while ads are on; a watched video
    /// is rewarded by PhoenixAdsModel.VType.
    /// </summary>
    public class PhoenixAds : Singleton<PhoenixAds>
    {
        BannerView bannerView;
        InterstitialAd interstitial;
        RewardedAd rewardedVideo;

        static bool IsAdsOn
        {
            get { return PhoenixAdsModel.IsAdsShow && PhoenixAdsModel.Is_Admin_AdsShow; }
        }

        /// <summary>
        /// The unit id of an ad type on a network, the Google test ids while IsTest holds; empty where
        /// the network has none.
        /// </summary>
        public string CurrentAdsId(PhoenixAdsModel.AdsType type, PhoenixAdsModel.AdNetwork network)
        {
            string id = null;
            bool test = PhoenixAdsModel.IsTest;
            if (network == PhoenixAdsModel.AdNetwork.Google)
            {
                if (type == PhoenixAdsModel.AdsType.Banner)
                    id = test ? PhoenixAdsModel.Google_Test_BannerId : PhoenixAdsModel.Google_BannerId;
                else if (type == PhoenixAdsModel.AdsType.Interstitial)
                    id = test ? PhoenixAdsModel.Google_Test_InterstrialId : PhoenixAdsModel.Google_InterstrialId;
                else if (type == PhoenixAdsModel.AdsType.Video)
                    id = test ? PhoenixAdsModel.Google_Test_VideoId : PhoenixAdsModel.Google_VideoId;
                else if (type == PhoenixAdsModel.AdsType.Native)
                    id = test ? PhoenixAdsModel.Google_Test_NativeId : PhoenixAdsModel.Google_NativeId;
            }
            else if (network == PhoenixAdsModel.AdNetwork.Unity)
            {
                if (type == PhoenixAdsModel.AdsType.AppId)
                    id = PhoenixAdsModel.Unity_GameId;
                else if (type == PhoenixAdsModel.AdsType.Video)
                    id = PhoenixAdsModel.Unity_PlacementId;
            }
            else if (network == PhoenixAdsModel.AdNetwork.Facebook)
            {
                if (type == PhoenixAdsModel.AdsType.Banner)
                    id = PhoenixAdsModel.Facebook_BannerId;
                else if (type == PhoenixAdsModel.AdsType.Interstitial)
                    id = PhoenixAdsModel.Facebook_InterstrialId;
            }
            return id ?? string.Empty;
        }

        /// <summary>
        /// While testing, the Google test devices are named so that they get test ads.
        /// </summary>
        public static AdRequest CreateAdRequest()
        {
            AdRequest.Builder builder = new AdRequest.Builder();
            if (PhoenixAdsModel.IsTest)
            {
                foreach (string device in PhoenixAdsModel.Google_TestAds_Device_List)
                {
                    builder.AddTestDevice(device);
                }
            }
            return builder.Build();
        }

        #region Banner

        /// <summary>
        /// Loads the banner the first time, then shows it; a banner that failed to load is dropped
        /// so that the next call tries again.
        /// </summary>
        public void ShowBanner()
        {
            if (!IsAdsOn)
            {
                return;
            }
            if (bannerView == null)
            {
                bannerView = new BannerView(CurrentAdsId(PhoenixAdsModel.AdsType.Banner, PhoenixAdsModel.AdNetwork.Google), AdSize.Banner, AdPosition.Bottom);
                bannerView.OnAdLoaded += (sender, e) => PhoenixAdsModel.BannerHandlerLoad(PhoenixAdsModel.AdNetwork.Google);
                bannerView.OnAdFailedToLoad += (sender, e) => PhoenixAdsModel.BannerHandlerFailed(PhoenixAdsModel.AdNetwork.Google, e.Message);
                bannerView.OnAdOpening += (sender, e) => PhoenixAdsModel.BannerHandlerOpen(PhoenixAdsModel.AdNetwork.Google);
                bannerView.OnAdClosed += (sender, e) => PhoenixAdsModel.BannerHandlerClosed(PhoenixAdsModel.AdNetwork.Google);
                bannerView.LoadAd(CreateAdRequest());
                if (!bannerView.IsLoaded())
                {
                    bannerView = null;
                    return;
                }
            }
            bannerView.Show();
        }

        public void RemoveBannerAds()
        {
            if (bannerView != null)
            {
                bannerView.Hide();
                bannerView.Destroy();
                bannerView = null;
            }
        }

        #endregion

        #region Interstitial

        /// <summary>
        /// With isLoad the next interstitial is loaded; otherwise the loaded one is shown. Once it
        /// closes, or when none could show, the screen it stood in front of opens.
        /// </summary>
        public void InterstitialAds(bool isLoad)
        {
            if (isLoad)
            {
                RequestInterstitial();
            }
            else if (interstitial != null && interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            else
            {
                InterstitialClosed();
            }
        }

        /// <summary>
        /// Ready when ads are on, one is loaded, and InterIntervalSec have passed since the last one.
        /// </summary>
        public bool IsInterstrialAdsReadyForOpenClose()
        {
            if (!IsAdsOn || interstitial == null || !interstitial.IsLoaded())
            {
                return false;
            }
            DateTime lastTime = new DateTime(Convert.ToInt64(PhoenixAdsModel.InterstitialTimeTicks));
            return DateTime.Now.Subtract(lastTime).TotalSeconds >= PhoenixAdsModel.InterIntervalSec;
        }

        void RequestInterstitial()
        {
            if (!IsAdsOn)
            {
                return;
            }
            interstitial = new InterstitialAd(CurrentAdsId(PhoenixAdsModel.AdsType.Interstitial, PhoenixAdsModel.AdNetwork.Google));
            interstitial.OnAdLoaded += (sender, e) => PhoenixAdsModel.InterstitialHandlerLoad(PhoenixAdsModel.AdNetwork.Google);
            interstitial.OnAdFailedToLoad += (sender, e) => PhoenixAdsModel.InterstitialHandlerFailed(PhoenixAdsModel.AdNetwork.Google, e.Message);
            interstitial.OnAdOpening += (sender, e) => PhoenixAdsModel.InterstitialHandlerOpen(PhoenixAdsModel.AdNetwork.Google);
            interstitial.OnAdClosed += (sender, e) =>
            {
                PhoenixAdsModel.InterstitialHandlerClosed(PhoenixAdsModel.AdNetwork.Google);
                InterstitialClosed();
            };
            interstitial.LoadAd(CreateAdRequest());
        }

        void InterstitialClosed()
        {
            PhoenixAdsModel.InterstitialTimeTicks = DateTime.Now.Ticks.ToString();
            PhoenixInterstrialOpenClose.ShowUI();
            RequestInterstitial();
        }

        #endregion

        #region Video

        public void Google_RequestVideoAd()
        {
            rewardedVideo = new RewardedAd(CurrentAdsId(PhoenixAdsModel.AdsType.Video, PhoenixAdsModel.AdNetwork.Google));
            rewardedVideo.OnAdLoaded += (sender, e) => PhoenixAdsModel.VideoHandlerLoad(PhoenixAdsModel.AdNetwork.Google);
            rewardedVideo.OnAdFailedToLoad += (sender, e) => PhoenixAdsModel.VideoHandlerFailed(PhoenixAdsModel.AdNetwork.Google, e.Message);
            rewardedVideo.OnAdOpening += (sender, e) => PhoenixAdsModel.VideoHandlerOpen(PhoenixAdsModel.AdNetwork.Google);
            rewardedVideo.OnUserEarnedReward += (sender, e) =>
            {
                PhoenixAdsModel.VideoHandlerRewarded(PhoenixAdsModel.AdNetwork.Google);
                VideoRewarded();
            };
            rewardedVideo.OnAdClosed += (sender, e) =>
            {
                PhoenixAdsModel.VideoHandlerClosed(PhoenixAdsModel.AdNetwork.Google);
                Google_RequestVideoAd();
            };
            rewardedVideo.LoadAd(CreateAdRequest());
        }

        public bool RequestUnityVideoAds()
        {
            return Advertisement.IsReady(CurrentAdsId(PhoenixAdsModel.AdsType.Video, PhoenixAdsModel.AdNetwork.Unity));
        }

        public void ShowUnityVideoAds()
        {
            PhoenixAdsModel.VideoHandlerShow(PhoenixAdsModel.AdNetwork.Unity);
            Advertisement.Show(CurrentAdsId(PhoenixAdsModel.AdsType.Video, PhoenixAdsModel.AdNetwork.Unity), new ShowOptions
            {
                resultCallback = result =>
                {
                    if (result == ShowResult.Finished)
                    {
                        PhoenixAdsModel.VideoHandlerRewarded(PhoenixAdsModel.AdNetwork.Unity);
                        VideoRewarded();
                    }
                    else
                    {
                        PhoenixAdsModel.VideoHandlerFailed(PhoenixAdsModel.AdNetwork.Unity, result.ToString());
                    }
                    PhoenixAdsModel.VideoHandlerClosed(PhoenixAdsModel.AdNetwork.Unity);
                }
            });
        }

        public void WaitVideoMessage()
        {
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.WatchVideo);
        }

        /// <summary>
        /// Reports whether a video can be watched now.
        /// </summary>
        public void VideoAdsContent()
        {
            bool isReady = (rewardedVideo != null && rewardedVideo.IsLoaded()) || RequestUnityVideoAds();
            PhoenixAdsModel.VideoAdsHandlerStatusContent(isReady ? "Video available" : "Video not available");
        }

        /// <summary>
        /// Offline the Internet notice; otherwise a loaded Google video, else a ready Unity one, else
        /// the message to wait for one.
        /// </summary>
        public void WatchVideo()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Internet);
            }
            else if (rewardedVideo != null && rewardedVideo.IsLoaded())
            {
                rewardedVideo.Show();
            }
            else if (RequestUnityVideoAds())
            {
                ShowUnityVideoAds();
            }
            else
            {
                WaitVideoMessage();
            }
        }

        /// <summary>
        /// AddHint gives VideoCoin paint charges and shows the paint button with the new count;
        /// Addvideo unlocks the picture the video was for, and opens it.
        /// </summary>
        void VideoRewarded()
        {
            GameController game = GameController.instance;
            if (PhoenixAdsModel.VType == PhoenixAdsModel.VideoType.AddHint)
            {
                int paintValue = DefaultValues.Int(DatabaseScript.GetDataWithoutKey(Constants.PAINT_COUNT, "0")) + PhoenixStoreModel.VideoCoin;
                DatabaseScript.SetDataWithoutKey(Constants.PAINT_COUNT, paintValue.ToString(), true);
                game.PaintValuetext.text = paintValue.ToString();
                game.VideoBtn.SetActive(false);
                game.paintBtn.SetActive(true);
            }
            else if (PhoenixAdsModel.VType == PhoenixAdsModel.VideoType.Addvideo)
            {
                game.NextVideoTime();
                game.OnLibraryItemClicked(game.VideoGm.GetComponent<PhoenixItem>());
            }
            PhoenixAdsModel.VType = PhoenixAdsModel.VideoType.None;
        }

        #endregion

        /// <summary>
        /// A native ad click takes the player out of the game: the click counts as the last full-screen
        /// ad, so no interstitial follows straight after the return.
        /// </summary>
        public void AdsClick()
        {
            PhoenixAdsModel.InterstitialTimeTicks = DateTime.Now.Ticks.ToString();
            PhoenixLogger.PhoenixLog("Native ad clicked: " + PhoenixAdsModel.NativeClickedGameobjectName);
        }
    }
}
