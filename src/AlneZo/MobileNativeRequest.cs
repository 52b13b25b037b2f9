/*
 * Turns a popup request into either an in-game custom popup or a native alert, then sends the
 * pressed button back to the popup model. DoNativeRequest looks up the messages configured for the
 * requested condition in PhoenixPopupModel.msgList. It records the condition and button count in
 * shared static fields, then either fills the custom-popup text fields or opens a
 * MobileNativeAlert. When an alert completes, it reports a button index, which is mapped to
 * BtnAction and passed to PhoenixPopupModel.ButtonClick together with the stored PopupType.
 * Because the click handler reads PopupType only when the click happens, a later request replaces
 * the condition that an earlier, still-open alert will report.
 */
using UnityEngine;
using System;
using System.Linq;
using AlneZo;
namespace AlneZo
{
    /// <summary>
    /// Manages the Mobile_Native_RateUs(clone) object and its
    /// dispatching of events.
    /// </summary>
    public class MobileNativeRequest : MonoBehaviour
    {
        #region Definitions

        /// <summary>
        /// Button positions as an alert reports them; ConvertToBtnAction maps the indexes 0, 1 and
        /// 2 to these members in order.
        /// </summary>
        public enum BtnAction
        {
            ButtonOne,
            ButtonTwo,
            ButtonThree
        }

        #endregion
        #region Member Variables

        ///<summary>
        ///	The Game Object that holds the Mobile_Native_RateUs Component.
        ///</summary>
        private static readonly string RATING_DIALOG_GAMEOBJECT = MobileNativeRequestConstant.metRatingDialogGameObject;

        #endregion

        #region Singleton
        private static System.Action<MobileNativeRequest.BtnAction> customBehaviour;
        /// <summary>
        /// Property to return the Singleton instance for Mobile Native Request
        /// </summary>
        public static MobileNativeRequest Instance
        {
            get;
            private set;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// To perform native request call.
        /// Default Btn action or CustomBtn action for specific BtnCondition based upon game.
        /// </summary>
        /// <param name="BtnCondition">Button condition.</param>
        public static void NativeRequest(PhoenixPopupModel.BtnCondition BtnCondition)
        {
            // Public entry point; all of the work happens in DoNativeRequest.
            DoNativeRequest(BtnCondition);
        }

        static void DoNativeRequest(PhoenixPopupModel.BtnCondition BtnCondition)
        {
            // Stored before any checks so the click handler knows which condition the shown popup
            // belongs to; the offline fallback below replaces it with Internet.
            PhoenixPopupModel.PopupType = BtnCondition;
            // All entries configured for this condition, but only the first is ever used; if none
            // match, First() below throws InvalidOperationException.
            var messages = (from a in PhoenixPopupModel.msgList where a.btnCondition == BtnCondition select a).ToList();
            // The offline fallback applies only when the first matching entry is marked isInternet
            // and Unity reports the network as NotReachable.
            if (messages.First().isInternet == true && (Application.internetReachability == NetworkReachability.NotReachable))
            {
                var internetMessages = (from a in PhoenixPopupModel.msgList where a.btnCondition == PhoenixPopupModel.BtnCondition.Internet select a).ToList();

                // If no Internet entry is configured, nothing is shown, and the method still
                // returns below, so the requested popup is dropped.
                if (internetMessages.Count > 0)
                {
                    PhoenixPopupModel.ButtonType = internetMessages.First().btnType;
                    PhoenixPopupModel.PopupType = PhoenixPopupModel.BtnCondition.Internet;

                    // IsCustomAlwaysPopUp forces the in-game popup whatever the entry's own
                    // showCutomPop flag says; both branches fill the same fields from the same
                    // entry.
                    if (PhoenixPopupModel.IsCustomAlwaysPopUp)
                    {
                        PhoenixPopupModel.CustomPopUpTitle = internetMessages.First().Title;
                        PhoenixPopupModel.CustomPopUpMsg = internetMessages.First().Message;
                        PhoenixPopupModel.CustomPopUpButtonText1 = internetMessages.First().btnText1;
                        PhoenixPopup.Instance.CustomPopUp();
                    }
                    else if (internetMessages.First().showCutomPop)
                    {
                        PhoenixPopupModel.CustomPopUpTitle = internetMessages.First().Title;
                        PhoenixPopupModel.CustomPopUpMsg = internetMessages.First().Message;
                        PhoenixPopupModel.CustomPopUpButtonText1 = internetMessages.First().btnText1;
                        PhoenixPopup.Instance.CustomPopUp();
                    }
                    else
                    {
                        // Native path: the alert's completion index is routed through
                        // OnIosRatingDialogCallback; if ShowOneButtonAlert returns null, no
                        // handler is attached and no click is ever reported.
                        MobileNativeAlert alert = MobileNativeAlert.ShowOneButtonAlert(internetMessages.First().Title, internetMessages.First().Message, internetMessages.First().btnText1);
                        if (alert != null)
                        {
                            alert.OnComplete += OnIosRatingDialogCallback;
                        }
                    }
                }
                // Returns whether or not a fallback was shown, so the originally requested popup
                // is never displayed while offline.
                return;
            }
            // An Internet request that did not take the offline path above, for example because
            // the device is online, shows nothing.
            if (BtnCondition == PhoenixPopupModel.BtnCondition.Internet)
            {
                return;
            }

            // ButtonType is copied from the entry and selects which of the three layouts is built
            // below; a btnType matching none of them sets ButtonType but shows nothing.
            PhoenixPopupModel.ButtonType = messages.First().btnType;

            if (messages.First().btnType == PhoenixPopupModel.BtnType.OneButton)
            {
                if (PhoenixPopupModel.IsCustomAlwaysPopUp)
                {
                    PhoenixPopupModel.CustomPopUpTitle = messages.First().Title;
                    PhoenixPopupModel.CustomPopUpMsg = messages.First().Message;
                    PhoenixPopupModel.CustomPopUpButtonText1 = messages.First().btnText1;
                    PhoenixPopup.Instance.CustomPopUp();
                }
                else if (messages.First().showCutomPop)
                {
                    PhoenixPopupModel.CustomPopUpTitle = messages.First().Title;
                    PhoenixPopupModel.CustomPopUpMsg = messages.First().Message;
                    PhoenixPopupModel.CustomPopUpButtonText1 = messages.First().btnText1;
                    PhoenixPopup.Instance.CustomPopUp();
                }
                else
                {
                    MobileNativeAlert alert = MobileNativeAlert.ShowOneButtonAlert(messages.First().Title, messages.First().Message, messages.First().btnText1);
                    if (alert != null)
                    {
                        alert.OnComplete += OnIosRatingDialogCallback;
                    }
                }
            }
            else if (messages.First().btnType == PhoenixPopupModel.BtnType.TwoButton)
            {
                if (PhoenixPopupModel.IsCustomAlwaysPopUp)
                {
                    PhoenixPopupModel.CustomPopUpTitle = messages.First().Title;
                    PhoenixPopupModel.CustomPopUpMsg = messages.First().Message;
                    // In the two-button custom layout, the entry's first and second labels go into
                    // slots 2 and 3, and slot 1 keeps whatever an earlier request put there.
                    PhoenixPopupModel.CustomPopUpButtonText2 = messages.First().btnText1;
                    PhoenixPopupModel.CustomPopUpButtonText3 = messages.First().btnText2;
                    PhoenixPopup.Instance.CustomPopUp();
                }
                else if (messages.First().showCutomPop)
                {
                    PhoenixPopupModel.CustomPopUpTitle = messages.First().Title;
                    PhoenixPopupModel.CustomPopUpMsg = messages.First().Message;
                    PhoenixPopupModel.CustomPopUpButtonText2 = messages.First().btnText1;
                    PhoenixPopupModel.CustomPopUpButtonText3 = messages.First().btnText2;
                    PhoenixPopup.Instance.CustomPopUp();
                }
                else
                {
                    MobileNativeAlert alert = MobileNativeAlert.ShowTwoButtonAlert(messages.First().Title, messages.First().Message, messages.First().btnText1, messages.First().btnText2);
                    if (alert != null)
                    {
                        alert.OnComplete += OnIosRatingDialogCallback;
                    }
                }
            }
            else if (messages.First().btnType == PhoenixPopupModel.BtnType.ThreeButton)
            {
                if (PhoenixPopupModel.IsCustomAlwaysPopUp)
                {
                    PhoenixPopupModel.CustomPopUpTitle = messages.First().Title;
                    PhoenixPopupModel.CustomPopUpMsg = messages.First().Message;
                    // The three-button layout is the only one that fills all three custom slots,
                    // taking btnText1 to btnText3 in order.
                    PhoenixPopupModel.CustomPopUpButtonText1 = messages.First().btnText1;
                    PhoenixPopupModel.CustomPopUpButtonText2 = messages.First().btnText2;
                    PhoenixPopupModel.CustomPopUpButtonText3 = messages.First().btnText3;
                    PhoenixPopup.Instance.CustomPopUp();

                }
                else if (messages.First().showCutomPop)
                {
                    PhoenixPopupModel.CustomPopUpTitle = messages.First().Title;
                    PhoenixPopupModel.CustomPopUpMsg = messages.First().Message;
                    PhoenixPopupModel.CustomPopUpButtonText1 = messages.First().btnText1;
                    PhoenixPopupModel.CustomPopUpButtonText2 = messages.First().btnText2;
                    PhoenixPopupModel.CustomPopUpButtonText3 = messages.First().btnText3;
                    PhoenixPopup.Instance.CustomPopUp();

                }
                else
                {
                    MobileNativeAlert alert = MobileNativeAlert.ShowThreeButtonAlert(messages.First().Title, messages.First().Message, messages.First().btnText1, messages.First().btnText2, messages.First().btnText3);
                    if (alert != null)
                    {
                        alert.OnComplete += OnIosRatingDialogCallback;
                    }
                }
            }

        }

        /// <summary>
        /// Occurs when rating dialog callback.
        /// </summary>
        static void DefaultCallback(BtnAction action)
        {
            // Default handling applies to every click, since nothing else is dispatched here.
            PerformDefaultBehaviour(action);
        }

        static void PerformDefaultBehaviour(BtnAction action)
        {
            // Each action reports the BtnType that matches the button's position, not the alert's
            // layout: pressing the second button of a three-button alert calls
            // ButtonClick(PopupType, TwoButton).
            switch (action)
            {
                case BtnAction.ButtonOne:
                    {
                        PhoenixPopupModel.ButtonClick(PhoenixPopupModel.PopupType, PhoenixPopupModel.BtnType.OneButton);
                    }
                    break;

                case BtnAction.ButtonTwo:
                    {
                        PhoenixPopupModel.ButtonClick(PhoenixPopupModel.PopupType, PhoenixPopupModel.BtnType.TwoButton);
                    }
                    break;

                case BtnAction.ButtonThree:
                    {
                        PhoenixPopupModel.ButtonClick(PhoenixPopupModel.PopupType, PhoenixPopupModel.BtnType.ThreeButton);
                    }
                    break;
            }
        }

        /// <summary>
        /// Maps an alert's zero-based button index to a BtnAction; any index outside 0 to 2, such
        /// as -1 or 5, falls back to ButtonOne.
        /// </summary>
        static BtnAction ConvertToBtnAction(int index)
        {
            switch (index)
            {
                case 0:
                    return BtnAction.ButtonOne;
                case 1:
                    return BtnAction.ButtonTwo;
                case 2:
                    return BtnAction.ButtonThree;
            }
            return BtnAction.ButtonOne;
        }

        ///<summary>
        ///	Raises the ios rating dialog callback event.
        ///</summary>
        private static void OnIosRatingDialogCallback(int button)
        {
            // Example: index 1 becomes ButtonTwo, which calls ButtonClick with the stored
            // PopupType and TwoButton; index 3 becomes ButtonOne.
            DefaultCallback(ConvertToBtnAction(button));
        }

        ///<summary>
        ///	Raises the android rating dialog callback event.
        ///</summary>
        private void OnAndroidRatingDialogCallback(string BtnAction)
        {
            // The index arrives as text; Convert.ToInt16 throws FormatException for non-numeric
            // input and OverflowException outside the short range, both before anything is
            // dispatched.
            int buttonIndex = Convert.ToInt16(BtnAction);
            DefaultCallback(ConvertToBtnAction(buttonIndex));
            // The click is dispatched first; only then is the singleton reference cleared and the
            // object destroyed, so Instance never points at the destroyed object.
            Instance = null;
            Destroy(this.gameObject);
        }
        #endregion
    }
}
