using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The painting screen. Every opaque pixel of GameState.colorImage is a cell and each distinct
/// colour a number from 1; a tap paints a cell with the selected number, and the picture is
/// complete when every cell holds its own number. The correctly painted cells are saved under the
/// picture's name.
/// </summary>
public class PhoenixBoard : MonoBehaviour
{
    public static PhoenixBoard instance;

    /// <summary>The selected number.</summary>
    public int number;
    public bool isGameComplete;

    /// <summary>Shows the board, a pixel a cell.</summary>
    public RawImage boardImage;
    /// <summary>Holds the palette: a copy of numberButtonPrefab for each number.</summary>
    public Transform palette;
    public Button numberButtonPrefab;

    static readonly Color32 unpaintedColor = new Color32(220, 220, 220, 255);
    static readonly Color32 highlightColor = new Color32(90, 90, 90, 255);

    int width;
    int[] cells;
    int[] painted;
    List<Color32> colors = new List<Color32>();
    int highlighted;
    Texture2D texture;

    string ProgressKey
    {
        get { return Constants.PROGRESS_PREFIX + GameState.libraryItemName; }
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Builds the board of the chosen picture with its saved progress, and a palette button a number.
    /// </summary>
    public void OnEnable()
    {
        instance = this;
        if (GameState.colorImage == null)
        {
            return;
        }
        Texture2D picture = GameState.colorImage.texture;
        Color32[] pixels = picture.GetPixels32();
        width = picture.width;
        cells = new int[pixels.Length];
        painted = new int[pixels.Length];
        colors = new List<Color32>();
        for (int i = 0; i < pixels.Length; i++)
        {
            if (pixels[i].a == 0)
            {
                continue;
            }
            int n = colors.FindIndex(c => c.r == pixels[i].r && c.g == pixels[i].g && c.b == pixels[i].b && c.a == pixels[i].a) + 1;
            if (n == 0)
            {
                colors.Add(pixels[i]);
                n = colors.Count;
            }
            cells[i] = n;
        }
        foreach (int i in phoenixUtils.BuildListFromString<int>(DatabaseScript.GetDataWithoutKey(ProgressKey, string.Empty)))
        {
            painted[i] = cells[i];
        }
        isGameComplete = IsComplete();
        texture = new Texture2D(width, picture.height);
        boardImage.texture = texture;

        for (int i = palette.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(palette.GetChild(i).gameObject);
        }
        for (int n = 1; n <= colors.Count; n++)
        {
            int buttonNumber = n;
            Button button = Instantiate(numberButtonPrefab);
            button.name = "Number" + n;
            button.transform.SetParent(palette);
            button.transform.GetChild(0).GetComponent<Text>().text = n.ToString();
            button.onClick.AddListener(delegate { SelectNumber(buttonNumber); });
        }
        SelectNumber(1);
    }

    public void SelectNumber(int n)
    {
        if (n > colors.Count)
        {
            return;
        }
        number = n;
        GameState.selectedNumber = n;
        GameState.selectedColor = colors[n - 1];
        GameController.instance.IsEraser = false;
        UpdateHighlight(n);
    }

    /// <summary>
    /// A tap on the cell at x, y, counted from the bottom left: what the pointer handler calls. It
    /// paints the selected number; the eraser clears a wrong paint instead, and a paint charge fills
    /// every cell of the selected number.
    /// </summary>
    public void OnCellClick(int x, int y)
    {
        int i = y * width + x;
        if (isGameComplete || cells[i] == 0)
        {
            return;
        }
        GameController game = GameController.instance;
        if (game.IsEraser)
        {
            if (painted[i] != cells[i])
            {
                painted[i] = 0;
            }
        }
        else if (game.IsPaint)
        {
            game.IsPaint = false;
            for (int j = 0; j < cells.Length; j++)
            {
                if (cells[j] == number)
                {
                    painted[j] = number;
                }
            }
        }
        else
        {
            painted[i] = number;
        }
        Painted();
    }

    /// <summary>
    /// Paints one unpainted cell of the selected number.
    /// </summary>
    public void HintBtn()
    {
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i] == number && painted[i] != number)
            {
                painted[i] = number;
                Painted();
                return;
            }
        }
    }

    /// <summary>
    /// Marks the unpainted cells of n while GameController.IsHighLight holds, and unmarks them
    /// otherwise.
    /// </summary>
    public void UpdateHighlight(int n)
    {
        highlighted = GameController.instance.IsHighLight ? n : 0;
        Draw();
    }

    /// <summary>
    /// Stores the correctly painted cells under the picture's name and adds it to My Work.
    /// </summary>
    public void SaveProgress()
    {
        if (cells == null)
        {
            return;
        }
        List<int> done = Enumerable.Range(0, cells.Length).Where(i => cells[i] != 0 && painted[i] == cells[i]).ToList();
        if (done.Count == 0)
        {
            return;
        }
        DatabaseScript.SetDataWithoutKey(ProgressKey, phoenixUtils.BuildStringFromList(done), true);
        List<string> works = phoenixUtils.BuildListFromString<string>(DatabaseScript.GetDataWithoutKey(Constants.ITEM_1, string.Empty));
        if (!works.Contains(GameState.libraryItemName))
        {
            works.Add(GameState.libraryItemName);
            DatabaseScript.SetDataWithoutKey(Constants.ITEM_1, phoenixUtils.BuildStringFromList(works), true);
        }
    }

    public void DeleteProgress()
    {
        DatabaseScript.SetDataWithoutKey(ProgressKey, string.Empty, true);
    }

    public void ResetVariables()
    {
        cells = null;
        painted = null;
        colors = new List<Color32>();
        number = 0;
        highlighted = 0;
        isGameComplete = false;
        GameState.selectedNumber = 0;
        GameState.selectedColor = new Color();
        GameController.instance.IsEraser = false;
        GameController.instance.IsHighLight = false;
    }

    bool IsComplete()
    {
        return cells.Where((c, i) => painted[i] != c).Count() == 0;
    }

    void Painted()
    {
        Draw();
        if (IsComplete())
        {
            isGameComplete = true;
            GameController.instance.CompleteGame();
        }
    }

    /// <summary>
    /// Painted cells in their paint's colour, marked ones dark, the others as the gray picture shows
    /// them (light gray when it is another size).
    /// </summary>
    void Draw()
    {
        if (cells == null)
        {
            return;
        }
        Texture2D gray = GameState.grayImage != null ? GameState.grayImage.texture : null;
        Color32[] grayPixels = gray != null && gray.width == texture.width && gray.height == texture.height ? gray.GetPixels32() : null;
        Color32[] pixels = new Color32[cells.Length];
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i] == 0)
            {
                continue;
            }
            if (painted[i] != 0)
            {
                pixels[i] = colors[painted[i] - 1];
            }
            else if (cells[i] == highlighted)
            {
                pixels[i] = highlightColor;
            }
            else
            {
                pixels[i] = grayPixels != null ? grayPixels[i] : unpaintedColor;
            }
        }
        texture.SetPixels32(pixels);
        texture.Apply();
    }
}
