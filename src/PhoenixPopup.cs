/*
 * Shows the shared custom popup panel using the text and layout held in PhoenixPopupModel's static
 * fields, and sends button presses back to that model. CustomPopUp resets the title and all three
 * buttons, then shows only what the current ButtonType needs before opening the panel. A press
 * arrives at ButtonType with the button's position as a string. It closes the panel, plays the
 * click sound and passes PopupType and the pressed position to PhoenixPopupModel.ButtonClick.
 */
using AlneZo;
using UnityEngine;
using UnityEngine.UI;

public class PhoenixPopup : MonoBehaviour
{
    public static PhoenixPopup Instance;

    public GameObject GameCustomPopupPanel;
    public Text PopUpText;
    public Text TitleText;
    public GameObject[] PopUpButton;

    void Awake()
    {
        // Each Awake overwrites Instance, so the most recently awakened popup is the one reached
        // statically.
        Instance = this;
    }

    public void CustomPopUp()
    {

        // Hiding everything first keeps a title or button from the previous popup from showing
        // when the new layout uses fewer.
        TitleText.gameObject.SetActive(false);
        // PopUpButton needs at least three entries, each with a Text on its first child that
        // serves as the label.
        PopUpButton[0].SetActive(false);
        PopUpButton[1].SetActive(false);
        PopUpButton[2].SetActive(false);

        if (PhoenixPopupModel.CustomPopUpTitle != string.Empty)
        {
            TitleText.gameObject.SetActive(true);
            TitleText.text = PhoenixPopupModel.CustomPopUpTitle;
        }

        if (PhoenixPopupModel.ButtonType == PhoenixPopupModel.BtnType.ThreeButton)
        {
            PopUpButton[0].transform.GetChild(0).GetComponent<Text>().text = PhoenixPopupModel.CustomPopUpButtonText1;
            PopUpButton[1].transform.GetChild(0).GetComponent<Text>().text = PhoenixPopupModel.CustomPopUpButtonText2;
            PopUpButton[2].transform.GetChild(0).GetComponent<Text>().text = PhoenixPopupModel.CustomPopUpButtonText3;

            PopUpButton[0].SetActive(true);
            PopUpButton[1].SetActive(true);
            PopUpButton[2].SetActive(true);
        }
        else if (PhoenixPopupModel.ButtonType == PhoenixPopupModel.BtnType.TwoButton)
        {
            // The two-button layout puts texts 2 and 3 on the first two buttons; text 1 is not
            // used.
            PopUpButton[0].transform.GetChild(0).GetComponent<Text>().text = PhoenixPopupModel.CustomPopUpButtonText2;
            PopUpButton[1].transform.GetChild(0).GetComponent<Text>().text = PhoenixPopupModel.CustomPopUpButtonText3;

            PopUpButton[0].SetActive(true);
            PopUpButton[1].SetActive(true);
        }
        else if (PhoenixPopupModel.ButtonType == PhoenixPopupModel.BtnType.OneButton)
        {
            PopUpButton[0].transform.GetChild(0).GetComponent<Text>().text = PhoenixPopupModel.CustomPopUpButtonText1;
            PopUpButton[0].SetActive(true);

        }
        PopUpText.text = PhoenixPopupModel.CustomPopUpMsg;
        GameCustomPopupPanel.SetActive(true);
    }
    public void ButtonType(string btnIndex)
    {
        GameCustomPopupPanel.SetActive(false);
        ButtonClick(btnIndex);
    }

    static void ButtonClick(string btnIndex)
    {
        PhoenixSound.Instance.ButtonClickSound();

        // The string gives the pressed position and is mapped onto BtnType, so kOne becomes
        // OneButton, meaning the first button. Any other string only plays the sound.
        if (btnIndex == GlobalConst.kOne)
        {
            PhoenixPopupModel.ButtonClick(PhoenixPopupModel.PopupType,PhoenixPopupModel.BtnType.OneButton);
        }
        else if (btnIndex == GlobalConst.kTwo)
        {
            PhoenixPopupModel.ButtonClick(PhoenixPopupModel.PopupType, PhoenixPopupModel.BtnType.TwoButton);
        }
        else if (btnIndex == GlobalConst.kThree)
        {
            PhoenixPopupModel.ButtonClick(PhoenixPopupModel.PopupType, PhoenixPopupModel.BtnType.ThreeButton);
        }
    }
}
