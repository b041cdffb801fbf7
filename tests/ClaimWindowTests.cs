/*
 * Tests for the claim window, driven through the shared scene harness: button clicks, key frames,
 * the barcode field, the camera, and the shown balance, popup, error dialog and printed slips. The
 * assertions imply a starting balance of 500.00. Claiming ticket 1001 adds 110.00 and cancelling
 * ticket 1003 refunds 30.00. Several tests dispose the service or repoint its URL to check that
 * failures leave the balance unchanged.
 */
using Static;
using UnityEngine;
using Xunit;

public class ClaimWindowTests : SceneTest
{
    /// <summary>
    /// Reopens the window through its button and then types the barcode, so the field holds the
    /// given text even though opening clears it.
    /// </summary>
    private void Open(string Barcode)
    {
        Click("OpenClaim");
        Scene.ClaimWindow._BarcodeField.text = Barcode;
    }

    [Fact]
    public void ToggleWindowOpensClearedAndFocusedWithTheCameraAndCloses()
    {
        Open("1001");
        Click("Close");
        Assert.False(Scene.ClaimWindow.gameObject.activeSelf);
        // Stopping the camera first means the later isPlaying assertion can only pass if opening
        // the window starts the camera again.
        Scene.Camera.StopWork();

        Click("OpenClaim");

        Assert.True(Scene.ClaimWindow.gameObject.activeSelf);
        Assert.Equal("", Scene.ClaimWindow._BarcodeField.text);
        Assert.True(Scene.ClaimWindow._BarcodeField.isFocused);
        Assert.True(Scene.Camera.e_DeviceController.isPlaying);
    }

    [Fact]
    public void KeysClaimCancelAndClose()
    {
        Open("1001");
        // Claiming 1001 takes the balance from 500.00 to 610.00 (500 + 110). Cancelling 1003 then
        // refunds its 30.00 play, giving 640.00.
        Player.Frame(Static_Keyboard.Key_Claim);
        Assert.Equal("610.00", Shown("Balance"));

        Scene.ClaimWindow._BarcodeField.text = "1003";
        Player.Frame(Static_Keyboard.Key_CancelTicket);
        Assert.Equal("640.00", Shown("Balance"));

        // The barcode key toggles the window, so pressing it while the window is open closes it.
        Player.Frame(Static_Keyboard.Key_Barcode);
        Assert.False(Scene.ClaimWindow.gameObject.activeSelf);
        Open("");
        Player.Frame(Static_Keyboard.Key_Close);
        Assert.False(Scene.ClaimWindow.gameObject.activeSelf);
    }

    [Fact]
    public void LockedInputIgnoresAllKeysButClose()
    {
        Open("1001");
        // With input locked, the claim key, the barcode key and the Claim button all leave the
        // balance at 500.00 and the window open. Only the close key still acts.
        Static_RuntimeVariable.LockUserInput = true;

        Player.Frame(Static_Keyboard.Key_Claim);
        Player.Frame(Static_Keyboard.Key_Barcode);
        Click("Claim");

        Assert.Equal("500.00", Shown("Balance"));
        Assert.True(Scene.ClaimWindow.gameObject.activeSelf);
        Player.Frame(Static_Keyboard.Key_Close);
        Assert.False(Scene.ClaimWindow.gameObject.activeSelf);
    }

    [Fact]
    public void ClaimPaysAWinningTicketOnce()
    {
        // The padded barcode still claims ticket 1001, so surrounding spaces must not stop the
        // lookup.
        Open(" 1001 ");
        Click("Claim");

        Assert.Equal("610.00", Shown("Balance"));
        Assert.Equal("Success: Ticket 1001 claimed", Shown("ClaimWindow/Popup"));
        Assert.Contains("=== CLAIM ===\nJoker 12 #3051\nTicket: 1001\nGame: 12\nDraw: 13-12-2026 08:00:00 PM\nPlay: 10.00\nClaim: 110.00\nClaimed: ", Printed.ToString());

        // A second claim on the same ticket is refused as already claimed, and the balance stays
        // at 610.00.
        Click("Claim");
        Assert.Equal("Warning: Ticket 1001 can't be claimed: Claimed", Shown("ClaimWindow/Popup"));
        Assert.Equal("610.00", Shown("Balance"));
    }

    [Fact]
    public void ClaimAndCancelAskForANumberBeforeAnyRequest()
    {
        // Disposing the service first means any request that got through would raise the error
        // dialog. The final assertion that the dialog stays hidden proves that an empty,
        // non-numeric or zero barcode is rejected locally.
        Service.Dispose();
        foreach (string barcode in new[] { "", "12a", "0" })
        {
            Open(barcode);
            Click("Claim");
            Assert.Equal("Warning: " + Static_FixedVariable.Message_InputBarcode, Shown("ClaimWindow/Popup"));
            Click("Cancel");
            Assert.Equal("Warning: " + Static_FixedVariable.Message_InputBarcode, Shown("ClaimWindow/Popup"));
        }
        Assert.False(Scene.Canvas.transform.Find("ErrorDialog").gameObject.activeSelf);
    }

    [Fact]
    public void ClaimRefusalsAndRequestErrors()
    {
        Open("1002");
        Click("Claim");
        Assert.Equal("Warning: Ticket 1002 can't be claimed: Lost", Shown("ClaimWindow/Popup"));

        // Pointing the URL at a path the service does not serve yields a 404, shown in the error
        // dialog with a reload action. A disposed service instead yields a network issue with a
        // login action.
        Static_ServiceVariable.ServiceURL = Service.BaseURL + "v0/";
        Click("Claim");
        Assert.Equal("Warning Warning Ticket claim failed: HTTP/1.1 404 Not Found [Reload]", Shown("ErrorDialog"));

        Service.Dispose();
        Click("Claim");
        Assert.StartsWith("Danger Ethernet Network issue: ", Shown("ErrorDialog"));
        Assert.EndsWith(" [Login]", Shown("ErrorDialog"));
        Assert.Equal("500.00", Shown("Balance"));
    }

    [Fact]
    public void CancelRefundsAnOpenTicket()
    {
        Open("1003");
        Click("Cancel");

        Assert.Equal("530.00", Shown("Balance"));
        Assert.Equal("Success: Ticket cancelled", Shown("ClaimWindow/Popup"));
        Assert.Contains("=== CANCEL ===\nJoker 12 #3052\nTicket: 1003\nGame: 12\nDraw: 14-12-2026 08:00:00 PM\nPlay: 30.00\nCancelled: ", Printed.ToString());
    }

    [Fact]
    public void CancelRefusalsAndRequestErrors()
    {
        Open("1001");
        Click("Cancel");
        Assert.Equal("Warning: This ticket can't be cancelled", Shown("ClaimWindow/Popup"));

        // After the refusal, a dead service gives a failure popup rather than the error dialog,
        // and the balance stays at 500.00.
        Service.Dispose();
        Click("Cancel");
        Assert.Equal("Danger: Ticket cancel failed", Shown("ClaimWindow/Popup"));
        Assert.Equal("500.00", Shown("Balance"));
    }

    [Fact]
    public void CaptureButtonStopsAndStartsTheCameraAndAScanFillsTheField()
    {
        Open("1001");
        GameObject scanLine = Scene.ClaimWindow.transform.Find("ScanLine").gameObject;

        // The camera is running after opening, so the first click stops it. The second click
        // clears the field, shows the scan line and restarts capture.
        Click("Capture");
        Assert.False(Scene.Camera.e_DeviceController.isPlaying);
        Assert.Equal("start capture", Shown("ClaimWindow/Capture/CaptureLabel"));

        Scene.ClaimWindow._BarcodeField.text = "1001";
        Click("Capture");
        Assert.Equal("", Scene.ClaimWindow._BarcodeField.text);
        Assert.True(scanLine.activeSelf);
        Assert.Equal("stop capture", Shown("ClaimWindow/Capture/CaptureLabel"));

        // A decoded scan writes the barcode into the field, then hides the scan line and stops the
        // camera.
        Scene.Camera.Decode("1003");
        Assert.Equal("1003", Scene.ClaimWindow._BarcodeField.text);
        Assert.False(scanLine.activeSelf);
        Assert.False(Scene.Camera.e_DeviceController.isPlaying);
        Assert.Equal("start capture", Shown("ClaimWindow/Capture/CaptureLabel"));
    }
}
