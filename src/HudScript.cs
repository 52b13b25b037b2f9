/*
 * Shows or hides one HUD panel through a static Instance assigned in Awake.
 */
using UnityEngine;

public class HudScript : MonoBehaviour
{
    public static HudScript Instance;
    public GameObject HudPanel;

    void Awake()
    {
        Instance = this;
    }

    public void HudActivated()
    {
        HudPanel.SetActive(true);
    }

    public void HudDeactivated()
    {
        HudPanel.SetActive(false);
    }
}
