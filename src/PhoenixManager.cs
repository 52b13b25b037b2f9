/*
 * Bootstraps the Phoenix subsystems. On Start it clones Prefab once per subsystem, names each
 * clone and attaches that subsystem's components, and also loads one object from Resources. After
 * five seconds it loads the next scene. Instance points to the most recently awakened
 * PhoenixManager.
 */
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

    void Start()
    {
        // Prefab serves only as a container, so it must be assigned in the inspector; each clone
        // gets its own components.
        var tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixAds";
        tempObject.AddComponent<PhoenixAds>();

        // Unlike the others, this object comes from a Resources asset named PhoenixAdsObject
        // rather than from Prefab.
        tempObject = Instantiate(Resources.Load("PhoenixAdsObject", typeof(GameObject))) as GameObject;
        tempObject.name = "PhoenixAdsObject";

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixCoinManager";
        tempObject.AddComponent<CoinManager>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixDailyRewardHandler";
        tempObject.AddComponent<PhoenixDailyReward>();

        // Fills PhoenixIAPModel.iapList before the purchase components are attached, so they find
        // the catalogue already built.
        PhoenixIAPModel.AddProduct();
        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixIAPHandler";
        tempObject.AddComponent<PhoenixIAP>();
        tempObject.AddComponent<PhoenixIAPManager>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixCommonScript";
        tempObject.AddComponent<CommonScript>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixAndroidPermissions";
        tempObject.AddComponent<UniAndroidPermission>();
        tempObject.AddComponent<PhoenixAndroidPermission>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixMarketingSystem";
        tempObject.AddComponent<HttpScript>();
        tempObject.AddComponent<MarketingScript>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixShareSystem";
        tempObject.AddComponent<NativeSharehandler>();
        tempObject.AddComponent<CanvasScreenShot>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixPushNotifications";
        tempObject.AddComponent<PhoenixNotification>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixVersionUpdater";
        tempObject.AddComponent<VersionUpdater>();

        tempObject = Instantiate(Prefab);
        tempObject.name = "PhoenixAPI_Handler";
        tempObject.AddComponent<PhoenixAPI>();

        // Invoke runs SceneChandge on this component five seconds after Start, which then loads
        // Scene_1 by name.
        Invoke(nameof(SceneChandge), 5f);
    }

    public void SceneChandge()
    {
        SceneManager.LoadScene("Scene_1");
    }
}
