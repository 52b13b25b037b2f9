/*
 * Drives the colour-by-number game through its scene and checks what the player would see. Each
 * test launches the game, opens a picture from a category tile or builds one with Open, paints
 * cells through the board, and then reads the board texture with Cell and the saved progress with
 * DatabaseScript. Tile finds category tiles by name among the active scene objects. An unpainted
 * cell reads as grey 220 in every test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaintingTests : GameTest
{
    static readonly Color32 Red = new Color32(200, 0, 0, 255), Blue = new Color32(0, 0, 200, 255);

    static GameController Game { get { return GameController.instance; } }

    /// <summary>
    /// Each board cell is one texture pixel, indexed row by row. On the two-wide Animal_0 board, a
    /// click at (1,1) lands in pixel 1*2+1 = 3, as the fourth test checks.
    /// </summary>
    static Color32 Cell(int x)
    {
        return ((Texture2D)PhoenixBoard.instance.boardImage.texture).GetPixels32()[x];
    }

    /// <summary>Opens a picture that is not in the catalogue, as a click on its tile does.</summary>
    static void Open(string name, Sprite picture)
    {
        // The item's name and picture are set before OnItemClick so the click opens this picture.
        // Running one frame afterwards lets the opened board settle before the test reads it.
        var item = Object.Instantiate(Game.libraryItemPrefab);
        item.itemName = name;
        item.colorImage = picture;
        item.OnItemClick();
        Engine.Run(Time.deltaTime);
    }

    static PhoenixItem Tile(string itemName)
    {
        // Inactive objects are skipped so that tiles in a hidden grid can't be matched; First
        // throws when no active tile has the name.
        return Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<PhoenixItem>()).First(i => i != null && i.itemName == itemName);
    }

    [Fact]
    public void ACategoryListsItsPicturesAndAClickOpensOne()
    {
        Launch();
        Click("Animal");

        Assert.Equal("Animal", HomeScript.Instance.Titletext.text);
        Assert.Equal("color", Tile("Animal_0").colorImage.name);
        Assert.Equal("gray", Tile("Animal_1").grayImage.name);
        // Only Animal_1 shows its third child, and it is the picture that the last test unlocks
        // with a rewarded video.
        Assert.True(Tile("Animal_1").transform.GetChild(2).gameObject.activeSelf);
        Assert.False(Tile("Animal_0").transform.GetChild(2).gameObject.activeSelf);

        Tile("Animal_0").GetComponent<Button>().onClick.Invoke();

        Assert.True(Game.canvasMain.activeSelf);
        Assert.False(Game.canvasHome.activeSelf);
        Assert.Equal("Animal_0", GameState.libraryItemName);
        // Opening a picture selects number 1 and leaves every cell unpainted.
        Assert.Equal(1, PhoenixBoard.instance.number);
        Assert.Equal(new Color32(220, 220, 220, 255), Cell(0));
    }

    [Fact]
    public void PaintingEveryCellWithItsNumberCompletesThePicture()
    {
        Launch();
        // Red cells take number 1 and blue cells take number 2. So painting cell 0 with number 2
        // fills it blue even though it should be red.
        Open("Test_0", Picture(Red, Red, Blue));
        Click("Number2");
        PhoenixBoard.instance.OnCellClick(0, 0);
        Assert.Equal(Blue, Cell(0));

        // The eraser returns a painted cell to the unpainted grey.
        Game.EraserBtn();
        PhoenixBoard.instance.OnCellClick(0, 0);
        Assert.Equal(new Color32(220, 220, 220, 255), Cell(0));

        Click("Number2");
        PhoenixBoard.instance.OnCellClick(2, 0);
        Click("Number1");
        PhoenixBoard.instance.OnCellClick(0, 0);
        // The picture is complete only once every cell holds its own colour, so the last red cell
        // is what finishes it.
        Assert.False(PhoenixBoard.instance.isGameComplete);
        PhoenixBoard.instance.OnCellClick(1, 0);

        Assert.True(PhoenixBoard.instance.isGameComplete);
        Assert.True(Game.completePanel.activeSelf);
        Assert.False(Game.canvasMain.activeSelf);
        // Progress is stored as the indices of the painted cells, and the finished picture is
        // recorded under ITEM_1.
        Assert.Equal("0,1,2", DatabaseScript.GetDataWithoutKey(Constants.PROGRESS_PREFIX + "Test_0", string.Empty));
        Assert.Equal("Test_0", DatabaseScript.GetDataWithoutKey(Constants.ITEM_1, string.Empty));
    }

    [Fact]
    public void HintHighlightAndThePaintCharge()
    {
        Launch();
        Open("Test_0", Picture(Red, Red, Blue, Blue, Red));

        // The hint paints cell 0 with its right colour.
        Game.HintBtn();
        Assert.Equal(Red, Cell(0));
        // With number 1 selected, highlighting darkens the blank red cell 1 to 90 grey and leaves
        // the blue cell 2 alone. A second press turns the highlight off.
        Game.HighLightBtn();
        Assert.Equal(new Color32(90, 90, 90, 255), Cell(1));
        Assert.Equal(new Color32(220, 220, 220, 255), Cell(2));
        Game.HighLightBtn();
        Assert.Equal(new Color32(220, 220, 220, 255), Cell(1));

        // With two charges stored, pressing paint spends one. The click on cell 3 then leaves
        // every red cell painted and every blue one blank.
        DatabaseScript.SetDataWithoutKey(Constants.PAINT_COUNT, "2");
        Click("PaintBtn");
        Assert.Equal("1", Game.PaintValuetext.text);
        PhoenixBoard.instance.OnCellClick(3, 0);
        Assert.Equal(new[] { Red, Red, new Color32(220, 220, 220, 255), new Color32(220, 220, 220, 255), Red }, Enumerable.Range(0, 5).Select(Cell));

        // With the last charge spent, the video button appears. Leaving the picture is expected to
        // store the count as 1.
        Click("PaintBtn");
        Assert.True(Game.VideoBtn.activeSelf);
        Assert.Equal("0", DatabaseScript.GetDataWithoutKey(Constants.PAINT_COUNT, "0"));
        Game.OnMainBackClick();
        Assert.Equal("1", DatabaseScript.GetDataWithoutKey(Constants.PAINT_COUNT, "0"));
    }

    [Fact]
    public void LeftWorkIsListedInMyWorkAndReopensWithItsPaint()
    {
        Launch();
        // Menu entry 1 opens My Work, which shows its empty notice until some picture has been
        // started.
        HomeScript.Instance.DrawerSideMenuClick(1);
        Assert.True(Game.nowork.activeSelf);

        Click("Animal");
        Tile("Animal_0").OnItemClick();
        PhoenixBoard.instance.OnCellClick(1, 1);
        Game.OnMainBackClick();
        HomeScript.Instance.DrawerSideMenuClick(1);
        Engine.Run(Time.deltaTime);

        Assert.False(Game.nowork.activeSelf);
        Assert.Equal("Animal_0", Game.myWorkGridLayout.transform.GetChild(0).GetComponent<PhoenixItem>().itemName);
        Tile("Animal_0").OnItemClick();
        // Reopening from My Work restores the paint at (1,1) and nothing else.
        Assert.Equal(new Color32(205, 133, 63, 255), Cell(3));
        Assert.Equal(new Color32(220, 220, 220, 255), Cell(0));

        Game.ReplayGame();
        // The replay needs 0.35 seconds to clear the board and the stored progress.
        Engine.Run(0.35f);
        Assert.Equal(new Color32(220, 220, 220, 255), Cell(3));
        Assert.Equal(string.Empty, DatabaseScript.GetDataWithoutKey(Constants.PROGRESS_PREFIX + "Animal_0", string.Empty));
    }

    [Fact]
    public void AnAdLockedPictureOpensAfterItsVideoAndStaysUnlocked()
    {
        Serve();
        Launch();
        Click("Animal");

        Tile("Animal_1").OnItemClick();
        // Output drains the captured log, so the later DoesNotContain sees only what the second
        // opening printed.
        Assert.Contains("RewardedAd.Show(", Output());
        Assert.Equal("Animal_1", GameState.libraryItemName);
        Assert.True(Game.canvasMain.activeSelf);
        Assert.False(Game.IsVideoAvailable("Animal_1"));

        Game.OnMainBackClick();
        Click("DrawerHome");
        Click("Animal");
        Tile("Animal_1").OnItemClick();
        Assert.DoesNotContain("RewardedAd.Show(", Output());
        Assert.True(Game.canvasMain.activeSelf);
    }
}
