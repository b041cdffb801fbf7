using Assets.scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A window's message box: shows a message with its severity.
/// </summary>
public class popupScript : MonoBehaviour
{
    public void ShowPopup(string Message, ErrorSeverity Severity)
    {
        gameObject.SetActive(true);
        GetComponent<Text>().text = Severity + ": " + Message;
    }
}
