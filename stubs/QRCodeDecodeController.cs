// Stand-in for the QR decoder asset (a camera device): the camera starts and stops, and while it plays the
// decoder reports the text it reads. There is no camera here: the example hands it the decoded text.
using System;
using UnityEngine;

public class QRCodeDecodeController : MonoBehaviour
{
    public DeviceController e_DeviceController = new DeviceController();
    public event Action<string> onQRScanFinished;

    public void Reset()
    {
        // The decoder holds nothing between scans here.
    }

    public void StartWork() => e_DeviceController.isPlaying = true;
    public void StopWork() => e_DeviceController.isPlaying = false;

    public void Decode(string text)
    {
        if (e_DeviceController.isPlaying)
            onQRScanFinished?.Invoke(text);
    }
}

public class DeviceController
{
    public bool isPlaying { get; internal set; }
}
