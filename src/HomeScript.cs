/*
 * Controls the home screen and its slide-out drawer menu. Opening the home UI or choosing a drawer
 * item first checks whether an interstitial ad is ready. If one is, it marks the current screen
 * and shows the ad; otherwise it runs the matching Done method straight away. DrawerSideMenuClick
 * saves the chosen index in previousIndex so DrawerSideMenuClickDone can act on it whenever it
 * runs. ActiveButtonBorder and ActivePages keep at most one highlighted drawer entry and one
 * visible page, chosen by index.
 */
using UnityEngine;
using UnityEngine.UI;
using AlneZo;

public class HomeScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, and other scripts such as GameManager reach the home screen through it,
    /// so the last HomeScript to wake is the one used.
    /// </summary>
    public static HomeScript Instance;

    public GameObject HomePanel;
    public GameObject item;
    public GridLayoutGroup gridLayout;

    float StartDragX = 0;
    public bool IsDrawerOpen = false;

    public GameObject[] DrawerMenus;
    public GameObject[] Pages;
    public Text Titletext;

    bool IsFirstTimeDrawerOpen = true;

    /// <summary>
    /// Index of the last drawer item chosen. It stays -1 until a click, and DrawerSideMenuClickDone
    /// treats -1 as no action.
    /// </summary>
    private int previousIndex = -1;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Passes false, so even the first display may be replaced by an interstitial if one is
        // ready.
        ShowHomeUI(false);
    }

    public void ShowHomeUI(bool isFirst = false)
    {
        if (!isFirst)
        {
            // When an ad is ready, ShowHomeUIDone is not called here, and the home panel is left
            // as it is while the ad is shown.
            if (Singleton<PhoenixAds>.Instance.IsInterstrialAdsReadyForOpenClose())
            {
                PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.HomeUIOpen, false, string.Empty);
                Singleton<PhoenixAds>.Instance.InterstitialAds(false);
            }
            else
            {
                ShowHomeUIDone();
            }
        }
        else
        {
            ShowHomeUIDone();
        }
    }

    public void ShowHomeUIDone()
    {
        PhoenixRemoveAdsPop.RemovePopUpHomeScreen();
        HomePanel.SetActive(true);

        // Resets the view to the first page and its drawer button each time the home UI is shown.
        ActivePages(0);
        ActiveButtonBorder(0);
    }

    public void Adblock()
    {
        CommonScript.Instance.ActivateAdblock();
    }

    public void RateUs()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.RatingButton);
    }

    public void Facebook()
    {
        CommonScript.Instance.Facebook();
    }

    public void MoreGames()
    {
        CommonScript.Instance.MoreGames();
    }

    public void ShareButton()
    {
        CommonScript.Instance.ShareMessage();
    }

    public void RestorePurchaseButton()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        Singleton<PhoenixIAPManager>.Instance.RestorePurchases();
    }

    public void WatchVideo()
    {
        Singleton<PhoenixSound>.Instance.ButtonClickSound();
        // On a device the ad layer handles the whole request. In the editor the reachability and
        // Unity video checks below run instead.
        if (!Application.isEditor)
        {
            Singleton<PhoenixAds>.Instance.WatchVideo();
        }
        else
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.Internet);
            }
            else
            {

                // A false result means no video is ready yet, so the user gets a wait message
                // instead of an ad.
                if (!Singleton<PhoenixAds>.Instance.RequestUnityVideoAds())
                {
                    Singleton<PhoenixAds>.Instance.WaitVideoMessage();
                }
                else
                {
                    Singleton<PhoenixAds>.Instance.ShowUnityVideoAds();
                }
            }
        }
    }

    public void DrawerSideMenuClick(int index)
    {
        // Saved before the ad check because the index is only read later by
        // DrawerSideMenuClickDone.
        previousIndex = index;

        if (Singleton<PhoenixAds>.Instance.IsInterstrialAdsReadyForOpenClose())
        {
            PhoenixInterstrialOpenClose.CurrentScreenSet(PhoenixInterstrialOpenClose.ScreenTypes.DrawerOpen, false, string.Empty);
            Singleton<PhoenixAds>.Instance.InterstitialAds(false);
        }
        else
        {
            DrawerSideMenuClickDone();
        }
    }

    public void SetDrawerState(bool isState)
    {
        IsDrawerOpen = isState;
    }

    public void StartDrag()
    {
        StartDragX = Input.mousePosition.x;
    }

    public void Drag()
    {
        // Any drag while the drawer is open plays the slide animation and marks the drawer closed.
        // With the drawer already closed, nothing happens.
        if (IsDrawerOpen)
        {
            GetComponent<Animator>().Play("SlideAnimation");
            IsDrawerOpen = false;
        }
    }

    public void DrawerSideMenuClickDone()
    {
        // Items 0 and 1 switch the visible page and close the drawer. Items 2 to 7 only highlight
        // their button and run an action, leaving the drawer as it is. Any other index does
        // nothing.
        if (previousIndex == 0) // Pages
        {
            ActiveButtonBorder(previousIndex);
            ActivePages(previousIndex);
            GameController.instance.CreateCategory();
            GetComponent<Animator>().Play("SlideAnimation");
            IsDrawerOpen = false;
        }
        else if (previousIndex == 1)
        {
            GameController.instance.OnMyWorkClick();
            ActiveButtonBorder(previousIndex);
            ActivePages(previousIndex);
            GetComponent<Animator>().Play("SlideAnimation");
            IsDrawerOpen = false;
        }
        else if (previousIndex == 2)  // AdBlock
        {
            CommonScript.Instance.ActivateAdblock();
            ActiveButtonBorder(previousIndex);
        }
        else if (previousIndex == 3) // Review
        {
            ActiveButtonBorder(previousIndex);
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.RatingButton);
        }
        else if (previousIndex == 4) // Share
        {
            ActiveButtonBorder(previousIndex);
            CommonScript.Instance.ShareMessage();
        }
        else if (previousIndex == 5) // More
        {
            ActiveButtonBorder(previousIndex);
            MobileNativeRequest.NativeRequest(PhoenixPopupModel.BtnCondition.MoreGamesShow);
        }
        else if (previousIndex == 6) // Facebook
        {
            ActiveButtonBorder(previousIndex);
            CommonScript.Instance.Facebook();
        }
        else if (previousIndex == 7) // Restore Purchase
        {
            ActiveButtonBorder(previousIndex);
            RestorePurchaseButton();
        }
    }

    void ActiveButtonBorder(int index)
    {
        // Example: index 2 with eight menus turns on entry 2 and turns off entries 0, 1 and 3 to
        // 7. An index outside the array turns every entry off.
        for (int i = 0; i < DrawerMenus.Length; i++)
        {
            if (index == i)
            {
                DrawerMenus[i].SetActive(true);
            }
            else
            {
                DrawerMenus[i].SetActive(false);
            }
        }
    }

    void ActivePages(int index)
    {
        for (int i = 0; i < Pages.Length; i++)
        {
            if (index == i)
            {
                Pages[i].SetActive(true);
            }
            else
            {
                Pages[i].SetActive(false);
            }
        }
    }
}
