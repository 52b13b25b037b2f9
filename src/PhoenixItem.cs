using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A picture tile of the home grid, a picture list or My Work: it shows the picture and opens it
/// when clicked, or, for an ad level whose video is due, starts that video first.
/// </summary>
public class PhoenixItem : MonoBehaviour
{
    public Sprite colorImage;
    public Sprite grayImage;
    public string itemName;
    public bool IsVideoAvailable;
    public PItem lItem;
    /// <summary>Where the picture shows.</summary>
    public Image picture;

    void Start()
    {
        if (lItem != null)
        {
            itemName = lItem.itemName;
        }
        if (picture != null)
        {
            picture.sprite = colorImage;
        }
    }

    public void OnItemClick()
    {
        GameController game = GameController.instance;
        if (IsVideoAvailable && game.IsVideoAvailable(itemName))
        {
            game.VideoKey = itemName;
            game.VideoGm = gameObject;
            PhoenixAdsModel.VType = PhoenixAdsModel.VideoType.Addvideo;
            HomeScript.Instance.WatchVideo();
        }
        else
        {
            game.OnLibraryItemClicked(this);
        }
    }
}
