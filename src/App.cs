/// <summary>
/// Serializable record for one app entry: bundle id, type, folder name and further string fields
/// kept as they stand.
/// </summary>
[System.Serializable]
public struct App
{
    public string BundleId;
    public string Type;
    public string FolderName;

    public string API;
    public string InterCnt;
    public string ImprSec;
    public string SkuName;
    public string ComImpMsg;
    public string SucImpMsg;
    public string InterInterval;
}
