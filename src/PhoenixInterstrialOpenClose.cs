/*
 * Stores which UI step to run later, as static state. CurrentScreenSet records the step and an
 * optional string argument, and ShowUI dispatches on the recorded value to HomeScript, OfferScript
 * or GameController.
 */
using UnityEngine;

public class PhoenixInterstrialOpenClose : MonoBehaviour
{
    public enum ScreenTypes
    {
        HomeUIOpen,
        DrawerOpen,
        OfferUIOpen,
        OfferUIClose,
        category
    }
    public static ScreenTypes CurrentScreen;
    static bool isFirst;

    static string index = string.Empty;

    /// <summary>
    /// Runs the UI step recorded by the last CurrentScreenSet call.
    /// </summary>
    public static void ShowUI()
    {
        if (CurrentScreen == ScreenTypes.HomeUIOpen)
        {
            HomeScript.Instance.ShowHomeUIDone();
        }
        else if (CurrentScreen == ScreenTypes.DrawerOpen)
        {
            HomeScript.Instance.DrawerSideMenuClickDone();
        }
        else if (CurrentScreen == ScreenTypes.OfferUIOpen)
        {
            OfferScript.Instance.ShowOfferUIDone();
        }
        else if (CurrentScreen == ScreenTypes.OfferUIClose)
        {
            OfferScript.Instance.CloseOfferUIDone();
        }
        else if (CurrentScreen == ScreenTypes.category)
        {
            // index is the string passed to the last CurrentScreenSet call, or empty when none was
            // given.
            GameController.instance.CreateSubCategory(index);
        }
    }

    public static void CurrentScreenSet(ScreenTypes _current, bool _isFirst = false, string _index = "")
    {
        // Each call overwrites all three fields, so only the most recent request is kept.
        CurrentScreen = _current;
        isFirst = _isFirst;
        index = _index;
    }
}
