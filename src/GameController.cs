/*
 * Builds the home category grid, the library grid and the My Work grid of a color-by-number game,
 * and handles the buttons of the game screen. Every tile is a prefab instance whose color and gray
 * sprites are loaded from Resources under Puzzles/Type/Index/, and whose itemName is "Type_Index".
 * Clicking a library tile puts its sprites and name in the static GameState and switches from the
 * home canvas to the main canvas. Saved works, downloaded items, the paint count and reward-video
 * times are strings read and written through DatabaseScript. Both tutorials share one page
 * counter.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using AlneZo;
using Random = UnityEngine.Random;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Canvas handed to CanvasScreenShot when a share is requested.
	/// </summary>
	public Canvas canvasToSreenShot;
	public RectTransform canvasTr;
	public GridLayoutGroup gridLayout;
	public GridLayoutGroup myWorkGridLayout;
	public PhoenixBoard board;
	public Slider slider;
	public PhoenixItem libraryItemPrefab;
	public GameObject[] tabContents;
	public GameObject nowork;
	public GameObject canvasHome;
	public GameObject canvasMain;
	public GameObject mainScreenObjects;
	public GameObject completePanel;
	public Image clrcomplteimage;

	[HideInInspector]
	public float cellSize;

	/// <summary>
	/// Database key holding the JSON list of downloaded items that GetDownloadedItems reads.
	/// </summary>
	private string KeyPref = Constants.Key_Pref;
	/// <summary>
	/// Names of the tiles CreateSubCategory adds, downloaded items included; each call adds to it.
	/// </summary>
	private List<string> allItems = new List<string>();
	/// <summary>
	/// Set in Awake, so it refers to the last GameController that awoke.
	/// </summary>
	public static GameController instance;

	public bool IsEraser;
	public bool IsPaint;
	public bool IsHighLight;

	public string VideoKey;
	public GameObject VideoGm;
	public Image[] TutorialImage;
	public Text TutorialBtnText;
	/// <summary>
	/// Page index used by both the basic tutorial and the paint tutorial, so starting one resets
	/// the other's position.
	/// </summary>
	private int currentIndex;
	public GameObject TutorialPanel;
	public GameObject buttonObj;

	public Text PaintValuetext;
	public GameObject VideoBtn;
	public GameObject paintBtn;
	public Scrollbar LibraryScroll;
	public Scrollbar MyworkScroll;
	public Scrollbar MainhomeScroll;

	public GameObject PaintTutorialPanel;
	public Image[] PaintTutorialImage;
	public Text PaintTutorialBtnText;

	void Awake()
	{
		instance = this;
	}

	public void CreateCategory()
	{
		HomeScript.Instance.Titletext.text = "Color By Number";
		MainhomeScroll.value = 1;
		for (int i = 0; i < HomeScript.Instance.gridLayout.transform.childCount; i++)
		{
			Destroy(HomeScript.Instance.gridLayout.transform.GetChild(i).gameObject);
		}

		// Saved-work names parsed from the ITEM_1 string; further down, a count of 0 means nothing
		// has been saved.
		List<string> savedWorks = phoenixUtils.BuildListFromString<string>(DatabaseScript.GetDataWithoutKey(Constants.ITEM_1, string.Empty));

		// The first tile is always Favourite, and the type tiles follow it in enum order.
		GameObject go = Instantiate(HomeScript.Instance.item);
		go.transform.SetParent(HomeScript.Instance.gridLayout.transform);
		go.name = "Favourite";
		go.transform.localScale = Vector3.one;
		//Image reolution-
		if (Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height) == (3f / 4f)) //..- ipod
		{
			// Cell size comes from the screen's width/height ratio. Exactly 0.75 gives 680. A
			// ratio that formats to "0.46" at two decimals gives 500, so 1125x2436 (0.4618) lands
			// there. Anything else gives 560, for example 1080x1920 (0.5625).
			HomeScript.Instance.gridLayout.cellSize = new Vector2(680, 680);
		}
		else if (DefaultValues.Float((Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height)).ToString("f2"), "0") == 0.46f) //..- iphone X
		{
			HomeScript.Instance.gridLayout.cellSize = new Vector2(500, 500);
		}
		else
		{
			HomeScript.Instance.gridLayout.cellSize = new Vector2(560, 560);
		}
		// Default art for Favourite is the first level, so LevelModel.level must not be empty.
		// Sprites are matched to "color" and "gray" without regard to case.
		string path = "Puzzles/" + LevelModel.level[0].Type + "/" + LevelModel.level[0].Index + "/";
		Sprite[] allSprites = Resources.LoadAll<Sprite>(path);
		foreach (Sprite s in allSprites)
		{
			if (s.name.ToLower() == "color")
			{
				go.GetComponent<PhoenixItem>().colorImage = s;
			}
			else if (s.name.ToLower() == "gray")
			{
				go.GetComponent<PhoenixItem>().grayImage = s;
			}

			go.GetComponent<PhoenixItem>().itemName = LevelModel.level[0].Type + "_" + LevelModel.level[0].Index;
		}
		// When works are saved, the Favourite art is replaced by the level whose name equals the
		// last entry in savedWorks. The outer loop repeats the same search, so the result is the
		// same after each pass.
		for (int i = 0; i < LevelModel.level.Count; i++)
		{
			if (savedWorks.Count != 0)
			{
				for (int j = 0; j < LevelModel.level.Count; j++)
				{
					var itemName = LevelModel.level[j].Type + "_" + LevelModel.level[j].Index;

					if (savedWorks[savedWorks.Count - 1] == itemName)
					{
						path = "Puzzles/" + LevelModel.level[j].Type + "/" + LevelModel.level[j].Index + "/";
						allSprites = Resources.LoadAll<Sprite>(path);
						foreach (Sprite s in allSprites)
						{
							if (s.name.ToLower() == "color")
							{
								go.GetComponent<PhoenixItem>().colorImage = s;
							}
							else if (s.name.ToLower() == "gray")
							{
								go.GetComponent<PhoenixItem>().grayImage = s;
							}
						}
						go.GetComponent<PhoenixItem>().itemName = LevelModel.level[j].Type + "_" + LevelModel.level[j].Index;
					}
				}
			}
		}
		go.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = "Favourite";
		go.AddComponent<Button>();
		go.GetComponent<Button>().onClick.RemoveAllListeners();
		go.GetComponent<Button>().onClick.AddListener(delegate { CategoryBtn("Favourite"); });
		// One tile per name in LevelGameTypes; levels are matched to it by comparing
		// Type.ToString() with the name.
		string[] names = Enum.GetNames(typeof(LevelModel.LevelGameTypes));
		for (int i = 0; i < names.Length; i++)
		{
			string typeName = names[i];
			go = Instantiate(HomeScript.Instance.item);
			go.transform.SetParent(HomeScript.Instance.gridLayout.transform);
			go.name = typeName;
			go.transform.localScale = Vector3.one;
			if (Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height) == (3f / 4f)) //..- ipod
			{
				HomeScript.Instance.gridLayout.cellSize = new Vector2(680, 680);
			}
			else if (DefaultValues.Float((Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height)).ToString("f2"), "0") == 0.46f) //..- iphone X
			{
				HomeScript.Instance.gridLayout.cellSize = new Vector2(500, 500);
			}
			else
			{
				HomeScript.Instance.gridLayout.cellSize = new Vector2(560, 560);
			}

			List<Levels> lvl = LevelModel.level.Where(a => a.Type.ToString() == typeName).ToList();

			// lvl[0] needs at least one level of this type, otherwise indexing throws.
			path = "Puzzles/" + lvl[0].Type + "/" + lvl[0].Index + "/";
			allSprites = Resources.LoadAll<Sprite>(path);
			foreach (Sprite s in allSprites)
			{
				if (s.name.ToLower() == "color")
				{
					go.GetComponent<PhoenixItem>().colorImage = s;
				}
				else if (s.name.ToLower() == "gray")
				{
					go.GetComponent<PhoenixItem>().grayImage = s;
				}
			}
			go.GetComponent<PhoenixItem>().itemName = lvl[0].Type + "_" + lvl[0].Index;
			// Among this type's levels, the last one in level order that appears in savedWorks
			// supplies the art, because each later match overwrites the earlier one.
			if (savedWorks.Count != 0)
			{
				for (int j = 0; j < lvl.Count; j++)
				{
					var itemName = lvl[j].Type + "_" + lvl[j].Index;
					if(savedWorks.Contains(itemName))
					{
						path = "Puzzles/" + lvl[j].Type + "/" + lvl[j].Index + "/";
						allSprites = Resources.LoadAll<Sprite>(path);
						foreach (Sprite s1 in allSprites)
						{
							if (s1.name.ToLower() == "color")
							{
								go.GetComponent<PhoenixItem>().colorImage = s1;
							}
							else if (s1.name.ToLower() == "gray")
							{
								go.GetComponent<PhoenixItem>().grayImage = s1;
							}
						}
						go.GetComponent<PhoenixItem>().itemName = lvl[j].Type + "_" + lvl[j].Index;
					}
				}
			}
			go.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>().text = typeName;
			go.AddComponent<Button>();
			go.GetComponent<Button>().onClick.RemoveAllListeners();
			// typeName is a fresh local on each pass, so each listener captures its own category
			// name rather than the loop's final one.
			go.GetComponent<Button>().onClick.AddListener(delegate { CategoryBtn(typeName); });
		}
	}
	public void CategoryBtn(string type)
	{
		// Goes through the static instance, not this object.
		instance.CreateSubCategory(type);
	}


	public void CreateSubCategory(string type)
	{
		HomeScript.Instance.Titletext.text = type;
		// Destroy only takes effect at the end of the frame, so the children stay in place while
		// this loop walks them by index.
		for (int j = 0; j < gridLayout.transform.childCount; j++)
		{
			Destroy(gridLayout.transform.GetChild(j).gameObject);
		}
		// Hides the ancestor three levels above the home grid and shows the matching ancestor of
		// the library grid.
		HomeScript.Instance.gridLayout.transform.parent.parent.parent.gameObject.SetActive(false);
		gridLayout.transform.parent.parent.parent.gameObject.SetActive(true);

		// Favourite lists every level, not only saved ones.
		if (type == "Favourite")
		{
			for (int i = 0; i < LevelModel.level.Count; i++)
			{
				PhoenixItem go = Instantiate(libraryItemPrefab);
				go.transform.SetParent(gridLayout.transform);
				go.transform.localScale = Vector3.one;
				//Image reolution-
				if (Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height) == (3f / 4f)) //.- ipod
				{
					gridLayout.cellSize = new Vector2(680, 680);
				}
				else if (DefaultValues.Float((Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height)).ToString("f2"), "0") == 0.46f) //..- iphone X
				{
					gridLayout.cellSize = new Vector2(500, 500);
				}
				else
				{
					gridLayout.cellSize = new Vector2(560, 560);
				}

				string path = "Puzzles/" + LevelModel.level[i].Type + "/" + LevelModel.level[i].Index + "/";
				Sprite[] allSprites = Resources.LoadAll<Sprite>(path);

				foreach (Sprite s in allSprites)
				{
					if (s.name.ToLower() == "color")
					{
						go.colorImage = s;
					}
					else if (s.name.ToLower() == "gray")
					{
						go.grayImage = s;
					}
				}

				go.IsVideoAvailable = LevelModel.level[i].IsAds;
				go.itemName = LevelModel.level[i].Type + "_" + LevelModel.level[i].Index;
				// Child 2 is shown and child 1 hidden for an ad level whose stored video time has
				// passed. The IsNew check runs afterwards, so a level that is both new and
				// ad-locked ends with child 1 shown and child 2 hidden.
				if (LevelModel.level[i].IsAds && instance.IsVideoAvailable(go.itemName))
				{
					go.transform.GetChild(2).gameObject.SetActive(true);
					go.transform.GetChild(1).gameObject.SetActive(false);
				}
				if (LevelModel.level[i].IsNew)
				{
					go.transform.GetChild(1).gameObject.SetActive(true);
					go.transform.GetChild(2).gameObject.SetActive(false);
				}
				allItems.Add(go.itemName);
			}
		}
		else
		{
			List<Levels> lvl = LevelModel.level.Where(a => a.Type.ToString() == type).ToList();
			if (lvl.Count > 0)
			{
				for (int i = 0; i < lvl.Count; i++)
				{
					PhoenixItem go = Instantiate(libraryItemPrefab);
					go.transform.SetParent(gridLayout.transform);
					go.transform.localScale = Vector3.one;
					//Image reolution-
					if (Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height) == (3f / 4f)) //..- ipod
					{
						gridLayout.cellSize = new Vector2(680, 680);
					}
					else if (DefaultValues.Float((Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height)).ToString("f2"), "0") == 0.46f) //..- iphone X
					{
						gridLayout.cellSize = new Vector2(500, 500);
					}
					else
					{
						gridLayout.cellSize = new Vector2(560, 560);
					}
					string path = "Puzzles/" + lvl[i].Type + "/" + lvl[i].Index + "/";
					Sprite[] allSprites = Resources.LoadAll<Sprite>(path);
					foreach (Sprite s in allSprites)
					{
						if (s.name.ToLower() == "color")
						{
							go.colorImage = s;
						}
						else if (s.name.ToLower() == "gray")
						{
							go.grayImage = s;
						}
					}
					go.IsVideoAvailable = lvl[i].IsAds;
					go.itemName = lvl[i].Type + "_" + lvl[i].Index;
					if (lvl[i].IsAds && instance.IsVideoAvailable(go.itemName))
					{
						go.transform.GetChild(2).gameObject.SetActive(true);
						go.transform.GetChild(1).gameObject.SetActive(false);
					}
					if (lvl[i].IsNew)
					{
						go.transform.GetChild(1).gameObject.SetActive(true);
						go.transform.GetChild(2).gameObject.SetActive(false);
					}
					allItems.Add(go.itemName);
				}
			}
		}
        // Downloaded items go after the built-in levels; AddItemToHome only sets lItem on them,
        // not sprites or a name.
        List<PItem> items = GetDownloadedItems();
		foreach (var lItem in items)
		{
			AddItemToHome(lItem);
			allItems.Add(lItem.itemName);
		}
		LibraryScroll.value = 1;
	}

	/// <summary>
	/// Turns PhoenixAdsModel.VideoTime seconds into hours and minutes and stores now plus that
	/// span, as a binary DateTime string, under VideoKey. Leftover seconds are dropped: 3725
	/// becomes 1 h 2 min.
	/// </summary>
	public void NextVideoTime()
	{
		int[] timeArray = GetRealTimeFromTotalSeconds(Convert.ToDouble(PhoenixAdsModel.VideoTime));

		TimeSpan timeSpan = new TimeSpan(timeArray[0], timeArray[1], 0);
		DateTime targetDate = DateTime.Now.Add(timeSpan);

		DatabaseScript.SetDataWithoutKey(VideoKey, targetDate.ToBinary().ToString());
	}

	/// <summary>
	/// True once the stored time for key str is at or before now; a key with nothing stored reads
	/// as now, so it counts as available.
	/// </summary>
	public bool IsVideoAvailable(string str)
	{
		return (GetNextRewardTime(str).Subtract(DateTime.Now) <= TimeSpan.Zero);
	}

	private DateTime GetNextRewardTime(string str)
	{
		string timeBinaryData = DatabaseScript.GetDataWithoutKey(str, string.Empty);
		if (!string.IsNullOrEmpty(timeBinaryData))
		{
			// Reverses ToBinary from NextVideoTime; Convert.ToInt64 throws if the stored text is
			// not a number.
			return DateTime.FromBinary(Convert.ToInt64(timeBinaryData));
		}
		else
		{
			return DateTime.Now;
		}
	}

	/// <summary>
	/// Hours come from the truncated TotalHours, so 90000 s gives 25 h 0 min. If FromSeconds
	/// throws, the result falls back to 1 h 0 min. The starting {1, 2} values are always
	/// overwritten.
	/// </summary>
	private int[] GetRealTimeFromTotalSeconds(double sc)
	{
		int[] returnTimeArray = { 1, 2 };
		int hour = 1, min = 0;
		try
		{
			TimeSpan timeSpanWithSeconds = TimeSpan.FromSeconds(sc);
			hour = (int)timeSpanWithSeconds.TotalHours;
			min = timeSpanWithSeconds.Minutes;
		}
		catch { }
		returnTimeArray[0] = hour;
		returnTimeArray[1] = min;
		return returnTimeArray;
	}

	void AddItemToHome(PItem lItem)
	{
		PhoenixItem go = Instantiate(libraryItemPrefab);

		go.transform.SetParent(gridLayout.transform);
		// Puts the tile after every existing child of the library grid.
		go.transform.SetAsLastSibling();
		go.transform.localScale = Vector3.one;
		go.lItem = lItem;
	}

	List<PItem> GetDownloadedItems()
	{
		// No stored key means no downloaded items, so no JSON parse is attempted.
		if (!DatabaseScript.HasKey(KeyPref))
		{
			return new List<PItem>();
		}

		var data = DatabaseScript.GetDataWithoutKey(KeyPref, string.Empty);
		return GetLibraryItems(data);
	}

	List<PItem> GetLibraryItems(string data)
	{
		// The stored JSON must deserialize as PItems; its items list is returned as is.
		return JsonUtility.FromJson<PItems>(data).items;
	}

	public void OnMyWorkClick()
	{
		HomeScript.Instance.Titletext.text = "My Work";
		// DestroyImmediate removes a child at once, which shifts the indices; walking backwards
		// keeps the remaining indices valid.
		for (int i = myWorkGridLayout.transform.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(myWorkGridLayout.transform.GetChild(i).gameObject);
		}

		List<string> savedWorks = phoenixUtils.BuildListFromString<string>(DatabaseScript.GetDataWithoutKey(Constants.ITEM_1, string.Empty));
		if (savedWorks.Count == 0)
		{
			nowork.SetActive(true);
			return;
		}

		nowork.SetActive(false);
		// Tiles appear in level order, not in the order the works were saved.
		for (int i = 0; i < LevelModel.level.Count; i++)
		{
			var str = LevelModel.level[i].Type + "_" + LevelModel.level[i].Index;
			if(savedWorks.Contains(str))
				{
					PhoenixItem go = Instantiate(libraryItemPrefab);

					go.transform.SetParent(myWorkGridLayout.transform);
					go.transform.localScale = Vector3.one;

					//Image reolution-
					if (Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height) == (3f / 4f)) //..- ipod
					{
						myWorkGridLayout.cellSize = new Vector2(680, 680);
					}
					else if (DefaultValues.Float((Convert.ToSingle(Screen.width) / Convert.ToSingle(Screen.height)).ToString("f2"), "0") == 0.46f) //..- iphone X
					{
						myWorkGridLayout.cellSize = new Vector2(500, 500);
					}
					else
					{
						myWorkGridLayout.cellSize = new Vector2(560, 560);
					}

					string path = "Puzzles/" + LevelModel.level[i].Type + "/" + LevelModel.level[i].Index + "/";
					Sprite[] allSprites = Resources.LoadAll<Sprite>(path);
					foreach (Sprite s in allSprites)
					{
						if (s.name.ToLower() == "color")
						{
							go.colorImage = s;
						}
						else if (s.name.ToLower() == "gray")
						{
							go.grayImage = s;
						}
					}
					go.itemName = LevelModel.level[i].Type + "_" + LevelModel.level[i].Index;
				}
		}
		// Exactly one saved entry adds an empty RectTransform child, so the grid holds two cells.
		// The check uses the savedWorks count, not the number of tiles built.
		if(savedWorks.Count == 1)
		{
			var spacer = new GameObject("GO");
			spacer.AddComponent<RectTransform>();
			spacer.transform.SetParent(myWorkGridLayout.transform);
		}
		MyworkScroll.value = 1;
	}

	/// <summary>
	/// The clicked tile reaches the game screen only through the static GameState fields set here.
	/// </summary>
	public void OnLibraryItemClicked(PhoenixItem item)
	{
		GameState.colorImage = item.colorImage;
		GameState.grayImage = item.grayImage;
		GameState.libraryItemName = item.itemName;

		canvasHome.SetActive(false);
		HomeScript.Instance.HomePanel.SetActive(false);
		canvasMain.SetActive(true);
		mainScreenObjects.SetActive(true);
	}

	public void CompleteGame()
	{
		// Does nothing unless the board reports completion; on completion it saves progress before
		// leaving the main canvas.
		if (board.isGameComplete)
		{
			board.SaveProgress();
			canvasMain.SetActive(false);
			completePanel.SetActive(true);
			PhoenixAds.Instance.ShowBanner();
		}
	}

	/// <summary>
	/// Needs at least one tutorial image; index 0 is shown without a bounds check.
	/// </summary>
	public void TutorialBtn()
	{
		TutorialPanel.SetActive(true);
		currentIndex = 0;
		for (int i = 0; i < TutorialImage.Length; i++)
		{
			TutorialImage[i].gameObject.SetActive(false);
		}
		TutorialImage[currentIndex].gameObject.SetActive(true);
		TutorialBtnText.text = "NEXT";
	}

	/// <summary>
	/// With 3 images (length 2), the first call shows page 1, the second shows page 2, and the
	/// third closes the panel. Both showing branches do the same work, and the button text stays
	/// "NEXT".
	/// </summary>
	public void NextTutorial()
	{
		currentIndex++;
		var length = TutorialImage.Length - 1;
		if (length > currentIndex)
		{
			for (int i = 0; i < TutorialImage.Length; i++)
			{
				TutorialImage[i].gameObject.SetActive(false);
			}
			TutorialImage[currentIndex].gameObject.SetActive(true);
			TutorialBtnText.text = "NEXT";
		}
		else if (length == currentIndex)
		{
			for (int i = 0; i < TutorialImage.Length; i++)
			{
				TutorialImage[i].gameObject.SetActive(false);
			}
			TutorialImage[currentIndex].gameObject.SetActive(true);
			TutorialBtnText.text = "NEXT";
		}
		else
		{
			TutorialPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Uses the same currentIndex as the basic tutorial.
	/// </summary>
	public void PaintTutorialBtn()
	{
		PaintTutorialPanel.SetActive(true);
		currentIndex = 0;
		for (int i = 0; i < PaintTutorialImage.Length; i++)
		{
			PaintTutorialImage[i].gameObject.SetActive(false);
		}
		PaintTutorialImage[currentIndex].gameObject.SetActive(true);
		PaintTutorialBtnText.text = "NEXT";
	}

	public void NextPaintTutorial()
	{
		currentIndex++;
		var length = PaintTutorialImage.Length - 1;
		if (length > currentIndex)
		{
			for (int i = 0; i < PaintTutorialImage.Length; i++)
			{
				PaintTutorialImage[i].gameObject.SetActive(false);
			}
			PaintTutorialImage[currentIndex].gameObject.SetActive(true);
			PaintTutorialBtnText.text = "NEXT";
		}
		else if (length == currentIndex)
		{
			for (int i = 0; i < PaintTutorialImage.Length; i++)
			{
				PaintTutorialImage[i].gameObject.SetActive(false);
			}
			PaintTutorialImage[currentIndex].gameObject.SetActive(true);
			PaintTutorialBtnText.text = "NEXT";
		}
		else
		{
			PaintTutorialPanel.SetActive(false);
		}
	}

    public void CloseTutorialBtn()
    {
		TutorialPanel.SetActive(false);
		PaintTutorialPanel.SetActive(false);
    }
	public void BackBtn()
	{
		// Removes the banner shown on completion and returns from the complete panel to the game
		// screen.
		PhoenixAds.Instance.RemoveBannerAds();
		completePanel.SetActive(false);
		canvasMain.SetActive(true);

	}

	/// <summary>
	/// Unlike OnMainBackClick, it does not save progress and does not give back an active paint.
	/// </summary>
	public void HomeBtn()
	{
		completePanel.SetActive(false);
		canvasHome.SetActive(true);

		HomeScript.Instance.HomePanel.SetActive(true);
		canvasMain.SetActive(false);
		mainScreenObjects.SetActive(false);
        board.ResetVariables();
		PhoenixAds.Instance.ShowBanner();
	}

	public void OnMainBackClick()
	{
		if(IsPaint)
		{
			IsPaint = false;
			// An active paint is ended and the count taken by PaintBtn is returned: a stored 2
			// becomes 3.
			int paintValue = DefaultValues.Int(DatabaseScript.GetDataWithoutKey(Constants.PAINT_COUNT, "0"));
			DatabaseScript.SetDataWithoutKey(Constants.PAINT_COUNT, (paintValue + 1).ToString());
		}
		// Saves before ResetVariables clears the board.
		board.SaveProgress();
		completePanel.SetActive(false);
		canvasHome.SetActive(true);

		HomeScript.Instance.HomePanel.SetActive(true);
		canvasMain.SetActive(false);
		mainScreenObjects.SetActive(false);
		board.ResetVariables();
		PhoenixAds.Instance.ShowBanner();
	}

	/// <summary>
	/// Unsubscribes the share handler on enable, so a subscription from an earlier share does not
	/// carry over.
	/// </summary>
	public void OnEnable()
	{
		CanvasScreenShot.OnPictureTaken -= receivePNGScreenShot;
	}

	// PNG -------
	private void receivePNGScreenShot(byte[] pngArray)
	{
		string baseFilePath = string.Empty;

		// In the editor the PNG goes under the project's data folder; elsewhere it goes to
		// persistent storage.
		if (Application.isEditor)
			baseFilePath = Application.dataPath;

		else
			baseFilePath = Application.persistentDataPath;

		// The name is always int.MaxValue, "2147483647.png", so each share overwrites the same
		// file.
		string fileName = baseFilePath + "/" + int.MaxValue + ".png";

		File.WriteAllBytes(fileName, pngArray);

		MobileNativeShare.ShareImage(fileName, string.Empty, string.Empty);
	}

	public void ShareScreenshot()
	{
		// The handler is attached after the capture is requested. It is removed first, so repeated
		// shares keep one subscription.
		Singleton<CanvasScreenShot>.Instance.takeScreenShot(canvasToSreenShot, SCREENSHOT_TYPE.IMAGE_ONLY, false);

		CanvasScreenShot.OnPictureTaken -= receivePNGScreenShot;
		CanvasScreenShot.OnPictureTaken += receivePNGScreenShot;
	}

	public void ReplayGame()
	{
		StartCoroutine(ReplayGames());
	}

	public IEnumerator ReplayGames()
	{
		// Waits 0.3 s, then hides buttonObj while progress is deleted, the board is reset and its
		// OnEnable runs again.
		yield return new WaitForSeconds(0.3f);
		instance.buttonObj.SetActive(false);
		board.DeleteProgress();
		board.ResetVariables();
		board.OnEnable();
		instance.buttonObj.SetActive(true);
	}

	void Update()
	{
		// GetKey is true on every frame the key is held, so this fires only while the home canvas
		// is active.
		if(Input.GetKey(KeyCode.Escape))
		{
			if(canvasHome.activeSelf)
			{
				Application.Quit();
			}
		}
	}

	public void HintBtn()
	{
		PhoenixBoard.instance.HintBtn();
	}

	public void HighLightBtn()
	{
		HudScript.Instance.HudActivated();
		// Invoke finds the method by name, so renaming HudDeactivate silently stops the HUD from
		// closing after 0.7 s.
		Invoke("HudDeactivate",0.7f);
		if(IsHighLight)
		{
			IsHighLight = false;
		}
		else
		{
			IsHighLight = true;
		}
		// Passes the board's current number with the flag just toggled.
		PhoenixBoard.instance.UpdateHighlight(board.number);
	}

	public void HudDeactivate()
	{
		HudScript.Instance.HudDeactivated();
	}

	/// <summary>
	/// Stored count 2 with no paint active drops to 1, the count shows 1, and IsPaint becomes true.
	/// A count of 1 drops to 0 and swaps in the video button. When paint is already active the
	/// count is saved back unchanged. A count of 0 starts the AddHint reward video instead.
	/// </summary>
	public void PaintBtn()
	{
		int paintValue = DefaultValues.Int(DatabaseScript.GetDataWithoutKey(Constants.PAINT_COUNT, "0"));
		if (paintValue > 0)
		{
			if (!IsPaint)
			{
				paintValue--;
				IsPaint = true;
			}
			if (paintValue == 0)
			{
				VideoBtn.transform.GetChild(0).GetComponent<Text>().text = "+ " + PhoenixStoreModel.VideoCoin;
				VideoBtn.SetActive(true);
				paintBtn.SetActive(false);

				DatabaseScript.SetDataWithoutKey(Constants.PAINT_COUNT, paintValue.ToString());
			}
			else
			{
				VideoBtn.SetActive(false);
				paintBtn.SetActive(true);
				PaintValuetext.text = paintValue.ToString();
				DatabaseScript.SetDataWithoutKey(Constants.PAINT_COUNT, paintValue.ToString());
			}
		}
		else
		{
			PhoenixAdsModel.VType = PhoenixAdsModel.VideoType.AddHint;
			HomeScript.Instance.WatchVideo();
		}
	}

    /// <summary>
    /// Only sets the flag, and only before completion; this method never clears it.
    /// </summary>
    public void EraserBtn()
    {
        if (!board.isGameComplete)
        {
			IsEraser = true;
		}
	}
}
