/// <summary>
/// Offers the remove-ads purchase on the home screen after PhoenixRemoveAdsPopModel.GameOverCount
/// game overs, while ads are still on.
/// </summary>
public static class PhoenixRemoveAdsPop
{
    static int gameOverCounter;

    public static void IncrementCounter()
    {
        gameOverCounter++;
    }

    public static void RemovePopUpHomeScreen()
    {
        if (PhoenixRemoveAdsPopModel.isRemovePopUpShow && gameOverCounter >= PhoenixRemoveAdsPopModel.GameOverCount
            && PhoenixAdsModel.IsAdsShow && PhoenixAdsModel.Is_Admin_AdsShow)
        {
            gameOverCounter = 0;
            PhoenixAdblock.Instance.ShowAdblockPopUp();
        }
    }

    public static void FirstPurchase()
    {
        DatabaseScript.SetData(PhoenixDatabaseKey.DatabaseKey.KIsFirstPurchaseDone, "true", true);
    }
}
