using AlneZo;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PhoenixManager : MonoBehaviour
{
    public static PhoenixManager Instance;
    public GameObject Prefab;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Each helper is a separate copy of Prefab with its components added. AddComponent runs Awake
    /// at once, and Start follows later.
    /// </summary>
    void Start()
    {
        var tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixAds";
        tempObject.AddComponent<PhoenixAds>();

        // This object comes from a Resources prefab with no component added. If the prefab is
        // missing, Load returns null and Instantiate throws, so none of the helpers after it are
        // created.
        tempObject = Instantiate(Resources.Load("PhoenixAdsObject", typeof(GameObject))) as GameObject;
        tempObject.name = "PhoenixAdsObject";

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixCoinManager";
        tempObject.AddComponent<CoinManager>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixDailyRewardHandler";
        tempObject.AddComponent<PhoenixDailyReward>();

        // Runs before the IAP components are added, so iapList is already filled when they
        // initialise.
        PhoenixIAPModel.AddProduct();
        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixIAPHandler";
        PhoenixIAP tempIAP = tempObject.AddComponent<PhoenixIAP>();
        PhoenixIAPManager tempIAPManager = tempObject.AddComponent<PhoenixIAPManager>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixCommonScript";
        CommonScript tempCommon = tempObject.AddComponent<CommonScript>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixAndroidPermissions";
        UniAndroidPermission tempPermission = tempObject.AddComponent<UniAndroidPermission>();
        PhoenixAndroidPermission tempInternalPermission = tempObject.AddComponent<PhoenixAndroidPermission>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixMarketingSystem";
        HttpScript tempHttpScript = tempObject.AddComponent<HttpScript>();
        MarketingScript tempMarketing = tempObject.AddComponent<MarketingScript>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixShareSystem";
        NativeSharehandler tempShare = tempObject.AddComponent<NativeSharehandler>();
        CanvasScreenShot tempCanvasShare = tempObject.AddComponent<CanvasScreenShot>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixPushNotifications";
        PhoenixNotification tempNotificationScript = tempObject.AddComponent<PhoenixNotification>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixVersionUpdater";
        VersionUpdater tempVersionUpdater = tempObject.AddComponent<VersionUpdater>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixAPI_Handler";
        PhoenixAPI apiHandler = tempObject.AddComponent<PhoenixAPI>();

        // Scene_1 loads after a fixed 5-second delay, whether or not the helpers have finished
        // their setup.
        Invoke(nameof(SceneChandge), 5f);
    }

    public void SceneChandge()
    {
        SceneManager.LoadScene("Scene_1");
    }
}
