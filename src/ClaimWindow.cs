/*
 * Runs the ticket claim and cancel window of a Unity scene, which takes a ticket ID from a text
 * field or from the QR camera and sends it to a web service. Keys or buttons call ClaimProcess or
 * CancelProcess. These parse the field and start a coroutine that posts the shared common request
 * and updates the retailer balance. On success the coroutine may also print a receipt through the
 * GameController. ToggleWindow must run before either coroutine, because it is the only place that
 * finds the GameController they use. CameraCaptureFinished writes the decoded text into the same
 * field that both processes read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using UnityEngine.Networking;
using System.Text;
using Models;
using Static;

public class ClaimWindow : MonoBehaviour
{

    #region "Global Variable"

    /// <summary>
    /// The one source of the ticket ID for both claim and cancel. It is filled by typing or by
    /// CameraCaptureFinished.
    /// </summary>
    [SerializeField]
    public InputField _BarcodeField;
    /// <summary>
    /// Set only in ToggleWindow through FindObjectOfType. The request coroutines use it for the
    /// balance bar, the error dialog and printing.
    /// </summary>
    private Assets.scripts.Games.GameController gameController;
    [SerializeField]
    private Button StartStopBtn;

    /// <summary>
    /// Optional camera decoder; every use checks it for null before calling it.
    /// </summary>
    [SerializeField]
    private QRCodeDecodeController e_qrController;
    [SerializeField]
    private GameObject scanLineObj;
    [SerializeField]
    private popupScript _PopupMessageBox;

    #endregion

    #region "Game Funciton"

    void Start()
    {

    }
    /// <summary>
    /// Shows or hides the window. On show, it empties the barcode field and gives it focus, so
    /// typed or scanned input goes straight into it.
    /// </summary>
    public void ToggleWindow(bool IsActive)
    {
        gameObject.SetActive(IsActive);

        if (gameObject.activeInHierarchy)
        {
            _BarcodeField.text = string.Empty;
            _BarcodeField.Select();
            _BarcodeField.ActivateInputField();
        }

        // Runs on every toggle, hide included, so the coroutines get a current controller even
        // after a scene change.
        gameController = GameObject.FindObjectOfType<Assets.scripts.Games.GameController>();

        // Starts the decoder only when it is not already playing, so reopening the window does not
        // reset a scan that is under way.
        if (IsActive == true && e_qrController != null && e_qrController.e_DeviceController.isPlaying == false)
        {
            e_qrController.Reset();
            e_qrController.StartWork();
        }
    }

    // 鍵盤事件
    void Update()
    {
        // The per-key checks run only on frames where some key went down.
        if (Input.anyKeyDown)
        {
            KeyboardFunction();
        }
    }
    /// <summary>
    /// Ignores keys while the window is hidden. The close key is checked before LockUserInput, so
    /// it still works while input is locked; the other keys are blocked by the lock.
    /// </summary>
    private void KeyboardFunction()
    {
        if (gameObject.activeInHierarchy == false)
            return;

        // 按鍵事件
        if (Input.GetKeyDown(Static_Keyboard.Key_Close))
        {
            ToggleWindow(false);
        }

        // 是否被鎖住
        if (Static_RuntimeVariable.LockUserInput == true)
            return;

        // 按鍵事件
        if (Input.GetKeyDown(Static_Keyboard.Key_Barcode))
        {
            ToggleWindow(gameObject.activeInHierarchy == false);
        }

        if (Input.GetKeyDown(Static_Keyboard.Key_Claim))
        {
            ClaimProcess();
        }

        if (Input.GetKeyDown(Static_Keyboard.Key_CancelTicket))
        {
            CancelProcess();
        }
    }

    #endregion

    #region "Process"

    /// <summary>
    /// Parses the trimmed field as an int; a failed parse leaves the ID at 0. For example, " 1234 "
    /// gives 1234 and starts a claim, while "12a", "" and "0" all give 0 and show the input-barcode
    /// warning.
    /// </summary>
    public void ClaimProcess()
    {
        if (Static_RuntimeVariable.LockUserInput == true)
            return;

        int TicketID = 0;

        int.TryParse(_BarcodeField.text.Trim(), out TicketID);

        if (TicketID == 0)
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_InputBarcode, Assets.scripts.Utility.ErrorSeverity.Warning);
            return;
        }

        StartCoroutine(ClaimTicket(TicketID));
    }

    /// <summary>
    /// Same parsing and zero check as ClaimProcess, but it starts a cancel request instead.
    /// </summary>
    public void CancelProcess()
    {
        if (Static_RuntimeVariable.LockUserInput == true)
            return;

        int TicketID = 0;

        int.TryParse(_BarcodeField.text.Trim(), out TicketID);

        if (TicketID == 0)
        {
            _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_InputBarcode, Assets.scripts.Utility.ErrorSeverity.Warning);
            return;
        }

        StartCoroutine(CancelTicket(TicketID));
    }

    IEnumerator ClaimTicket(int TicketID)
    {
        byte[] myData = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));

        string RequestURL = string.Format(Static_ServiceVariable.ServiceURL_TicketClaim, TicketID.ToString(), Static_RuntimeVariable.Retailer_Data.AutoClaim);

        using (UnityWebRequest www = UnityWebRequest.Get(RequestURL))
        {
            www.certificateHandler = new Assets.scripts.Utility.AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(myData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                TicketClaim_Response ResponseClass = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                if (ResponseClass.Status == true)
                {
                    Static_RuntimeVariable.Retailer_Data.Balance = ResponseClass.Balance;
                    gameController._HealthBar.RefreshBalance(decimal.Zero);
                    _PopupMessageBox.ShowPopup(ResponseClass.Message, Assets.scripts.Utility.ErrorSeverity.Success);

                    // Print Claim
                    if (gameController.printController != null)
                    {
                        gameController.printController.PrintClaim(ResponseClass.DrawName, TicketID, ResponseClass.GameID, Convert.ToDateTime(ResponseClass.DrawTime), ResponseClass.PlayAmt, ResponseClass.ClaimAmt, Convert.ToDateTime(ResponseClass.ClaimTime));
                    }

                }
                else
                {

                    _PopupMessageBox.ShowPopup(ResponseClass.Message, Assets.scripts.Utility.ErrorSeverity.Warning);

                }
            }
            else
            {

                if (www.result == UnityWebRequest.Result.ConnectionError)
                {
                    gameController._ErrorDialog.ShowError(Static_FixedVariable.Error_Code_NetworkIssue, Static_Function.TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Danger, "Login", Assets.scripts.Utility.ErrorCategory.Ethernet, false);
                }
                else
                {
                    gameController._ErrorDialog.ShowError(Static_FixedVariable.Message_TicketClaimError, Static_Function.TruncateLongString(www.error, 100), Assets.scripts.Utility.ErrorSeverity.Warning, "Reload", Assets.scripts.Utility.ErrorCategory.Warning, false);
                }
            }
        }
    }

    /// <summary>
    /// Works like ClaimTicket, with these differences: the URL takes only the ticket ID, and the
    /// response's CancelTime goes on the printed slip. The popups use fixed messages rather than
    /// the server's text. A transport error shows a Danger popup instead of the error dialog.
    /// </summary>
    IEnumerator CancelTicket(int TicketID)
    {
        byte[] myData = System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(Static_RuntimeVariable.Common_Request));

        string RequestURL = string.Format(Static_ServiceVariable.ServiceURL_TicketCancel, TicketID.ToString());

        using (UnityWebRequest www = UnityWebRequest.Get(RequestURL))
        {
            www.certificateHandler = new Assets.scripts.Utility.AcceptAllCertificatesSignedWithASpecificKeyPublicKey();
            www.timeout = Static_ServiceVariable.ServiceRequestTimeout;
            www.downloadHandler = new DownloadHandlerBuffer();
            www.uploadHandler = new UploadHandlerRaw(myData);
            www.SetRequestHeader(Static_ServiceVariable.ServiceRequestContentHeader, Static_ServiceVariable.ServiceRequestContentType);

            yield return www.SendWebRequest();

            if (www.error == null)
            {
                TicketClaim_Response ResponseClass = JsonConvert.DeserializeObject<TicketClaim_Response>(www.downloadHandler.text);
                if (ResponseClass.Status == true)
                {
                    Static_RuntimeVariable.Retailer_Data.Balance = ResponseClass.Balance;
                    gameController._HealthBar.RefreshBalance(decimal.Zero);

                    // Print Cancel
                    if (gameController.printController != null)
                    {
                        gameController.printController.PrintCancel(ResponseClass.DrawName, TicketID, ResponseClass.GameID, Convert.ToDateTime(ResponseClass.DrawTime), ResponseClass.PlayAmt, Convert.ToDateTime(ResponseClass.CancelTime));
                    }

                    // This success popup comes after the print call here, while in ClaimTicket it
                    // comes before.
                    _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_CancelSuccedded, Assets.scripts.Utility.ErrorSeverity.Success);
                }
                else
                {
                    _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_CancelNotAllowed, Assets.scripts.Utility.ErrorSeverity.Warning);
                }
            }
            else
            {
                _PopupMessageBox.ShowPopup(Static_FixedVariable.Message_TicketCancelError, Assets.scripts.Utility.ErrorSeverity.Danger);
            }
        }
    }

    #endregion

    #region "Barcode Camera"

    /// <summary>
    /// Empties the field, then flips the decoder on or off based on its playing state. It keeps the
    /// scan line and the button label in step with that state.
    /// </summary>
    public void StarStopCaptureBarcode()
    {
        if (e_qrController == null)
            return;

        _BarcodeField.text = string.Empty;

        if (e_qrController.e_DeviceController.isPlaying == true)  //Stop
        {
            e_qrController.StopWork();

            if (scanLineObj != null)
                scanLineObj.SetActive(false);

            StartStopBtn.GetComponentInChildren<Text>().text = "start capture";
        }
        else
        {
            e_qrController.Reset();
            e_qrController.StartWork();

            if (scanLineObj != null)
                scanLineObj.SetActive(true);

            StartStopBtn.GetComponentInChildren<Text>().text = "stop capture";
        }
    }

    /// <summary>
    /// Takes the decoded text and places it in the barcode field, where a later claim or cancel
    /// reads it. It stops the decoder and resets the button label, so the next scan starts from the
    /// button.
    /// </summary>
    public void CameraCaptureFinished(string dataText)
    {
        _BarcodeField.text = dataText;
        if (scanLineObj != null)
            scanLineObj.SetActive(false);

        if (e_qrController != null)
        {
            e_qrController.StopWork();
        }
        StartStopBtn.GetComponentInChildren<Text>().text = "start capture";
    }
    #endregion
}
