/*
 * The constructor first fills the static variables the scripts read, then builds a hierarchy under
 * Canvas. It wires each part three ways: public fields directly, private serialized fields through
 * Set, and buttons through listeners. Grids get their cell prefabs from Cell, and the readonly
 * fields expose what Program drives or reads. Behaviours under the deactivated claim window are
 * not found by Player.Frame, so their Start waits for a frame after the window is active again.
 */
using System.Linq;
using System.Reflection;
using Assets.scripts.Games;
using Com.TheFallenGames.OSA.CustomAdapters.GridView;
using Models;
using Static;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene as Unity would load it, after the retailer signed in: the main screen's button that opens the
/// claim window, the window, the GameController and the four grids, wired as the editor wires them.
/// </summary>
public class Scene
{
    /// <summary>
    /// The root that Program walks to print the screen.
    /// </summary>
    public readonly GameObject Canvas;
    public readonly ClaimWindow ClaimWindow;
    public readonly QRCodeDecodeController Camera;
    public readonly ReportGridAdapter ReportGrid;
    public readonly ResultHistGridAdapter ResultGrid;
    public readonly TicketGridAdapter TicketGrid;
    public readonly TicketItemGridAdapter ItemGrid;
    public readonly TicketDetails TicketDetails;

    /// <summary>
    /// Signs in with the service's retailer, points the service URL at it, then builds the scene.
    /// </summary>
    public Scene(TicketService Service)
    {
        // This must come first, so the claim and cancel URLs point at the local listener's port.
        Static_ServiceVariable.ServiceURL = Service.BaseURL;
        // The same retailer JSON fills two types; Newtonsoft's ToObject skips properties that a
        // target type has no member for.
        Static_RuntimeVariable.Retailer_Data = Service.Retailer.ToObject<RetailerData>();
        Static_RuntimeVariable.Common_Request = Service.Retailer.ToObject<CommonRequest>();
        Static_RuntimeVariable.SelectedGameType = GameType.Card_Joker;
        Static_RuntimeVariable.LockUserInput = false;
        // The earlier scene's objects are cleared before any object here is created; clearing
        // later would drop this scene from every frame.
        Player.NewScene();
        Canvas = new GameObject("Canvas");

        GameController gameController = Add<GameController>(Canvas, "GameController");
        gameController._HealthBar = Add<Text>(Canvas, "Balance").gameObject.AddComponent<HealthBar>();
        gameController._ErrorDialog = Add<Text>(Canvas, "ErrorDialog").gameObject.AddComponent<ErrorDialog>();
        gameController._ErrorDialog.gameObject.SetActive(false);
        gameController.printController = new PrintController();
        // An amount of zero draws the stored balance, which needs Retailer_Data from above.
        gameController._HealthBar.RefreshBalance(decimal.Zero);

        ClaimWindow = Add<ClaimWindow>(Canvas, "ClaimWindow");
        GameObject window = ClaimWindow.gameObject;
        ClaimWindow._BarcodeField = Add<InputField>(window, "Barcode");
        Camera = Add<QRCodeDecodeController>(window, "Camera");
        // Scanned text reaches the window only through this event.
        Camera.onQRScanFinished += ClaimWindow.CameraCaptureFinished;
        Image scanLine = Add<Image>(window, "ScanLine");
        // Program prints an Image by its sprite's name.
        scanLine.sprite = new Sprite { name = "ScanLine" };
        scanLine.gameObject.SetActive(false);
        Button capture = Add<Button>(window, "Capture");
        Add<Text>(capture.gameObject, "CaptureLabel").text = "start capture";
        capture.onClick.AddListener(ClaimWindow.StarStopCaptureBarcode);
        Text popup = Add<Text>(window, "Popup");
        popup.gameObject.SetActive(false);
        // The field names must match the private fields exactly; a wrong name makes GetField
        // return null and this call throw.
        Set(ClaimWindow, "StartStopBtn", capture);
        Set(ClaimWindow, "e_qrController", Camera);
        Set(ClaimWindow, "scanLineObj", scanLine.gameObject);
        Set(ClaimWindow, "_PopupMessageBox", popup.gameObject.AddComponent<popupScript>());
        Add<Button>(window, "Claim").onClick.AddListener(ClaimWindow.ClaimProcess);
        Add<Button>(window, "Cancel").onClick.AddListener(ClaimWindow.CancelProcess);
        Add<Button>(window, "Close").onClick.AddListener(() => ClaimWindow.ToggleWindow(false));
        // OpenClaim sits on the Canvas, so it stays findable and clickable while the window's own
        // buttons are hidden.
        Add<Button>(Canvas, "OpenClaim").onClick.AddListener(() => ClaimWindow.ToggleWindow(true));
        // The window is deactivated last, so its children exist but are neither printed nor
        // clickable until it opens.
        window.SetActive(false);

        // There is one sprite per result, named after it and in the same order, shared by three
        // grids.
        Sprite[] sprites = Static_ResultList.ResultList_12.Select(result => new Sprite { name = result }).ToArray();
        ReportGrid = Add<ReportGridAdapter>(Canvas, "ReportGrid");
        ReportGrid.Parameters = Cell("Report", "SaleDate", "RetailerName", "SalePoint", "WinPoint", "ClaimPoint", "UnclaimPoint", "EndPoint", "Commi", "NTP");
        ResultGrid = Add<ResultHistGridAdapter>(Canvas, "ResultGrid");
        ResultGrid.Parameters = Cell("ResultRow", "Result", "DrawTime", "Multiply", "+ResultImg");
        // This grid's sprite field is private, unlike the public ones set below.
        Set(ResultGrid, "ResultImages_12", sprites);
        TicketDetails = Add<TicketDetails>(Canvas, "TicketDetails");
        TicketGrid = Add<TicketGridAdapter>(Canvas, "TicketGrid");
        TicketGrid.Parameters = Cell("TicketRow", "TicketID", "GameID", "PlayPoint", "WinPoint", "EndPoint", "ClaimStatus", "Result", "Multiply", "DrawTime", "TicketTime", "+ResultImg");
        // Instantiate gives each copied Button an empty onClick, so a row's listener has to be
        // added to that copy, not to the prefab. The rows keep the name TicketRow, which Program
        // clicks by.
        TicketGrid.Parameters.CellPrefab.gameObject.AddComponent<Button>();
        TicketGrid.ResultImages_12 = sprites;
        TicketGrid.GameScript = TicketDetails;
        ItemGrid = Add<TicketItemGridAdapter>(Canvas, "ItemGrid");
        ItemGrid.Parameters = Cell("ItemRow", "Item", "Count", "Won", "+BackgroundImage", "+ItemImg");
        ItemGrid.ResultImages_12 = sprites;
    }

    /// <summary>
    /// A new GameObject registers itself as active, so the object is findable as soon as it is
    /// parented.
    /// </summary>
    private static T Add<T>(GameObject Parent, string Name) where T : Component, new()
    {
        GameObject child = new GameObject(Name);
        child.transform.SetParent(Parent.transform);
        return child.AddComponent<T>();
    }

    // A grid's cell prefab, kept out of the scene: a Text child for each name, an Image child for each "+name".
    private static GridParams Cell(string Name, params string[] Children)
    {
        GameObject prefab = new GameObject(Name);
        // The prefab has no parent and is inactive, so Walk never reaches it and Frame and
        // FindObjectsOfType skip it; ResetItems activates each copy it makes.
        prefab.SetActive(false);
        foreach (string child in Children)
        {
            if (child.StartsWith("+"))
                Add<Image>(prefab, child.Substring(1));
            else
                Add<Text>(prefab, child);
        }
        // The cast holds because every GameObject's first component is its RectTransform.
        return new GridParams { CellPrefab = (RectTransform)prefab.transform };
    }

    // Sets a private serialized field, as Unity does when it loads a scene.
    private static void Set(object Target, string Field, object Value)
    {
        // A private field declared on a base class is not found with these flags.
        Target.GetType().GetField(Field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Target, Value);
    }
}
