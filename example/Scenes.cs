/*
 * Builds the object trees of the two scenes through builder methods that Register hands to
 * SceneManager by name. Obj creates and parents objects, and Add attaches a component and records
 * it in Placed, which Program.Call checks. Label, Clickable and Wire build text labels and buttons
 * with persistent OnClick listeners. Grid and Root build, and climb back out of, a fixed
 * scroll-view nesting that the game's page lists rely on. BuildMain fills the scripts' serialized
 * fields and prefab references in place.
 */
using System.Collections.Generic;
using AlneZo;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes: the objects, prefabs and serialized fields that the scripts of the
/// loading scene and of "Scene_1" read, as the Unity editor would have saved them.
/// </summary>
public static class Scenes
{
    public const string Loading = "LoadingScene";
    public const string Main = "Scene_1";

    /// <summary>The components saved in the scenes, the only ones a button's OnClick can point at.</summary>
    public static readonly HashSet<Component> Placed = new HashSet<Component>();

    /// <summary>
    /// Each scene name is paired with the builder that creates its objects.
    /// </summary>
    public static void Register()
    {
        SceneManager.RegisterScene(Loading, BuildLoading);
        SceneManager.RegisterScene(Main, BuildMain);
    }

    static void BuildLoading()
    {
        // The manager's Prefab points at a separate prefab object rather than a scene object.
        Add<PhoenixManager>(Obj("PhoenixManager")).Prefab = Engine.CreatePrefab("Prefab");
        var hud = Add<HudScript>(Obj("HudScript"));
        hud.HudPanel = Obj("HudPanel", hud.transform);
        Add<PhoenixPopupModel>(Obj("PhoenixPopupModel"));
    }

    static void BuildMain()
    {
        Add<Camera>(Obj("Main Camera"));
        Add<GameManager>(Obj("GameManager"));
        Add<LevelModel>(Obj("LevelModel"));
        Add<PhoenixNativeSystem>(Obj("PhoenixNativeSystem"));
        var hud = Add<HudScript>(Obj("HudScript"));
        // In the main scene the HUD panel starts hidden, unlike in the loading scene.
        hud.HudPanel = Obj("HudPanel", hud.transform, false);
        var game = Add<GameController>(Obj("GameController"));

        // Home canvas: title, drawer, and the three pages (home tiles, My Work, a category's pictures).
        var canvasHome = Obj("CanvasHome");
        // One object, canvasHome, backs the screenshot canvas, the canvas transform and the home
        // root.
        game.canvasToSreenShot = Add<Canvas>(canvasHome);
        game.canvasTr = canvasHome.GetComponent<RectTransform>();
        game.canvasHome = canvasHome;
        var home = Add<HomeScript>(canvasHome);
        Add<Animator>(canvasHome);
        home.Titletext = Label("Title", canvasHome.transform, string.Empty);
        home.HomePanel = Obj("HomePanel", canvasHome.transform);
        // The out argument writes the page's scrollbar straight into the GameController field.
        home.gridLayout = Grid("Home", home.HomePanel.transform, out game.MainhomeScroll);
        game.myWorkGridLayout = Grid("MyWork", home.HomePanel.transform, out game.MyworkScroll);
        // Three parents up from the MyWork grid is its scroll view, so the notice sits beside the
        // viewport inside that page.
        game.nowork = Label("NoWork", game.myWorkGridLayout.transform.parent.parent.parent, "No work yet: paint a picture and it shows here.").gameObject;
        game.gridLayout = Grid("Library", home.HomePanel.transform, out game.LibraryScroll);
        // The page order is home, My Work, then library; Root climbs from each grid to its scroll
        // view.
        home.Pages = new[] { Root(home.gridLayout), Root(game.myWorkGridLayout), Root(game.gridLayout) };
        var drawer = Obj("Drawer", canvasHome.transform);
        // An entry's index is the value its button passes to DrawerSideMenuClick, so reordering
        // the list changes which action each button triggers.
        string[] entries = { "Home", "MyWork", "RemoveAds", "Review", "Share", "MoreGames", "Facebook", "Restore" };
        home.DrawerMenus = new GameObject[entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            var entry = Clickable("Drawer" + entries[i], drawer.transform, entries[i]);
            // Clicking "DrawerMyWork", for example, calls DrawerSideMenuClick(1). The hidden
            // Border below each entry is stored at the same index in DrawerMenus.
            UnityEventTools.AddIntPersistentListener(entry.onClick, home.DrawerSideMenuClick, i);
            home.DrawerMenus[i] = Obj("Border", entry.transform, false);
        }
        Wire(Clickable("TutorialButton", canvasHome.transform, "How to play"), game.TutorialBtn);
        game.TutorialPanel = Obj("TutorialPanel", canvasHome.transform, false);
        game.TutorialImage = Images("Tutorial", game.TutorialPanel.transform);
        // GetComponentInChildren reaches the button's Label child, so the game can change the NEXT
        // caption.
        game.TutorialBtnText = Wire(Clickable("TutorialNext", game.TutorialPanel.transform, "NEXT"), game.NextTutorial).gameObject.GetComponentInChildren<Text>();
        Wire(Clickable("TutorialClose", game.TutorialPanel.transform, "Close"), game.CloseTutorialBtn);

        // Painting canvas: the board, its palette and tools; the complete panel.
        var canvasMain = Obj("CanvasMain", null, false);
        game.canvasMain = canvasMain;
        game.board = Add<PhoenixBoard>(canvasMain);
        game.board.boardImage = Add<RawImage>(Obj("Board", canvasMain.transform));
        game.board.palette = Obj("Palette", canvasMain.transform).transform;
        // The button is created as a child of the prefab object, so numberButtonPrefab refers to
        // that child button, not the prefab root.
        game.board.numberButtonPrefab = Clickable("NumberButton", Engine.CreatePrefab("NumberButtonPrefab").transform, string.Empty);
        game.mainScreenObjects = Obj("MainScreenObjects", null, false);
        var tools = game.mainScreenObjects.transform;
        Wire(Clickable("BackButton", tools, "Back"), game.OnMainBackClick);
        Wire(Clickable("HintButton", tools, "Hint"), game.HintBtn);
        Wire(Clickable("HighlightButton", tools, "Highlight"), game.HighLightBtn);
        Wire(Clickable("EraserButton", tools, "Eraser"), game.EraserBtn);
        game.paintBtn = Wire(Clickable("PaintBtn", tools, "0"), game.PaintBtn).gameObject;
        // The paint button's "0" label is the text through which the game shows the paint count.
        game.PaintValuetext = game.paintBtn.GetComponentInChildren<Text>();
        game.VideoBtn = Wire(Clickable("VideoBtn", tools, "+"), game.PaintBtn).gameObject;
        game.buttonObj = Wire(Clickable("ShareButton", tools, "Share"), game.ShareScreenshot).gameObject;
        Wire(Clickable("PaintTutorialButton", tools, "?"), game.PaintTutorialBtn);
        game.slider = Add<Slider>(Obj("Zoom", tools));
        game.PaintTutorialPanel = Obj("PaintTutorialPanel", tools, false);
        game.PaintTutorialImage = Images("PaintTutorial", game.PaintTutorialPanel.transform);
        game.PaintTutorialBtnText = Wire(Clickable("PaintTutorialNext", game.PaintTutorialPanel.transform, "NEXT"), game.NextPaintTutorial).gameObject.GetComponentInChildren<Text>();
        game.completePanel = Obj("CompletePanel", null, false);
        game.clrcomplteimage = Add<Image>(Obj("CompleteImage", game.completePanel.transform));
        Wire(Clickable("HomeButton", game.completePanel.transform, "Home"), game.HomeBtn);
        Wire(Clickable("BackToPictureButton", game.completePanel.transform, "Back"), game.BackBtn);
        Wire(Clickable("ShareCompleteButton", game.completePanel.transform, "Share"), game.ShareScreenshot);

        // Prefabs of the tiles: a home tile (title under child 1) and a picture with its badges.
        var tile = Engine.CreatePrefab("HomeItem");
        // Picture is added before TitleBar so that TitleBar becomes child 1.
        var tileItem = Add<PhoenixItem>(tile);
        tileItem.picture = Add<Image>(Obj("Picture", tile.transform));
        Label("Title", Obj("TitleBar", tile.transform).transform, string.Empty);
        home.item = tile;
        var picture = Engine.CreatePrefab("LibraryItem");
        var pictureItem = Add<PhoenixItem>(picture);
        pictureItem.picture = Add<Image>(Obj("Picture", picture.transform));
        // Both badges start hidden.
        Label("NewBadge", picture.transform, "NEW").gameObject.SetActive(false);
        Label("VideoBadge", picture.transform, "AD").gameObject.SetActive(false);
        // Only the library tile gets a Button, and it calls that tile's own OnItemClick; the home
        // tile has none here.
        UnityEventTools.AddPersistentListener(Add<Button>(picture).onClick, pictureItem.OnItemClick);
        game.libraryItemPrefab = pictureItem;

        // Pop-up, offer and remove-ads panels.
        var popup = Add<PhoenixPopup>(Obj("PhoenixPopup"));
        popup.GameCustomPopupPanel = Obj("CustomPopupPanel", popup.transform, false);
        popup.TitleText = Label("PopupTitle", popup.GameCustomPopupPanel.transform, string.Empty);
        popup.PopUpText = Label("PopupText", popup.GameCustomPopupPanel.transform, string.Empty);
        // Popup buttons 1 to 3 pass "1", "2" and "3" to ButtonType.
        popup.PopUpButton = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var button = Clickable("PopupButton" + (i + 1), popup.GameCustomPopupPanel.transform, string.Empty);
            UnityEventTools.AddStringPersistentListener(button.onClick, popup.ButtonType, (i + 1).ToString());
            popup.PopUpButton[i] = button.gameObject;
        }
        var offer = Add<OfferScript>(Obj("OfferScript"));
        // Whether the offer button is visible is decided once, from isCheckPopShow, while the
        // scene is built.
        Wire(Clickable("OfferButton", canvasHome.transform, "Offer"), offer.ShowOfferUI).gameObject.SetActive(offer.isCheckPopShow());
        offer.OfferPanel = Obj("OfferPanel", offer.transform, false);
        offer.OfferEndTimeText = Label("OfferEndTime", offer.OfferPanel.transform, string.Empty);
        offer.OfferPerText = Label("OfferPer", offer.OfferPanel.transform, string.Empty);
        offer.OfferMessageText = Label("OfferMessage", offer.OfferPanel.transform, string.Empty);
        Wire(Clickable("OfferClose", offer.OfferPanel.transform, "Close"), offer.CloseOfferUI);
        Wire(Clickable("OfferStore", offer.OfferPanel.transform, "Store"), offer.StoreButton);
        var adblock = Add<PhoenixAdblock>(Obj("PhoenixAdblock"));
        // Each ad-block component keeps its own panel, hidden until shown.
        adblock.PhoenixAdblockPanel = Obj("AdblockPanel", adblock.transform, false);
        adblock.OrTopText = Label("AdblockTop", adblock.PhoenixAdblockPanel.transform, string.Empty);
        adblock.OrBottomtext = Label("AdblockBottom", adblock.PhoenixAdblockPanel.transform, string.Empty);
        Wire(Clickable("AdblockRemoveAds", adblock.PhoenixAdblockPanel.transform, "Remove Ads"), adblock.RemoveAdsButton);
        Wire(Clickable("AdblockClose", adblock.PhoenixAdblockPanel.transform, "Close"), adblock.CloseButton);
        var activated = Add<PhoenixAdblockActivated>(Obj("PhoenixAdblockActivated"));
        activated.PhoenixAdblockPanel = Obj("AdblockActivatedPanel", activated.transform, false);
        activated.OrToptext = Label("AdblockActivatedTop", activated.PhoenixAdblockPanel.transform, string.Empty);
        activated.OrBottomtext = Label("AdblockActivatedBottom", activated.PhoenixAdblockPanel.transform, string.Empty);
        Wire(Clickable("AdblockActivatedRemoveAds", activated.PhoenixAdblockPanel.transform, "Remove Ads"), activated.RemoveAdsButton);
        Wire(Clickable("AdblockActivatedClose", activated.PhoenixAdblockPanel.transform, "Close"), activated.CloseButton);
    }

    /// <summary>
    /// With no parent the object stays at the root. The active flag is set before returning, and it
    /// defaults to true.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Every component a builder adds passes through here, which is what makes it count as placed.
    /// </summary>
    static T Add<T>(GameObject go) where T : Component
    {
        var component = go.AddComponent<T>();
        Placed.Add(component);
        return component;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var label = Add<Text>(Obj(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>A button with its label as child 0.</summary>
    static Button Clickable(string name, Transform parent, string label)
    {
        // The label is the button's first child, so it is child 0.
        var button = Add<Button>(Obj(name, parent));
        Label("Label", button.transform, label);
        return button;
    }

    static Button Wire(Button button, UnityAction call)
    {
        // Returning the button lets a caller wire it and keep its reference in one expression.
        UnityEventTools.AddPersistentListener(button.onClick, call);
        return button;
    }

    /// <summary>A scroll view (its bar, a viewport, a content) holding a grid, three levels down.</summary>
    static GridLayoutGroup Grid(string name, Transform parent, out Scrollbar scroll)
    {
        // The nesting is name+"ScrollView", with a Scrollbar and a Viewport below it, a Content
        // under the Viewport, and name+"Grid" under the Content.
        var view = Obj(name + "ScrollView", parent);
        scroll = Add<Scrollbar>(Obj("Scrollbar", view.transform));
        var content = Obj("Content", Obj("Viewport", view.transform).transform);
        return Add<GridLayoutGroup>(Obj(name + "Grid", content.transform));
    }

    static GameObject Root(GridLayoutGroup grid)
    {
        // Reverses Grid's nesting: Content, then Viewport, then the scroll view.
        return grid.transform.parent.parent.parent.gameObject;
    }

    static Image[] Images(string name, Transform parent)
    {
        var images = new Image[3];
        // Makes three images named name1 to name3.
        for (int i = 0; i < images.Length; i++) images[i] = Add<Image>(Obj(name + (i + 1), parent));
        return images;
    }
}
