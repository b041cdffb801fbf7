using Assets.scripts.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Games
{
    public class ErrorDialog : MonoBehaviour
    {
        /// <summary>
        /// Opens the dialog with its severity, category, title, message and the text of its one button.
        /// </summary>
        public void ShowError(string Title, string Message, ErrorSeverity Severity, string ButtonText, ErrorCategory Category, bool IsFatal)
        {
            gameObject.SetActive(true);
            GetComponent<Text>().text = Severity + " " + Category + " " + Title + ": " + Message + " [" + ButtonText + "]";
        }
    }
}
