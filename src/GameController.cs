using UnityEngine;

namespace Assets.scripts.Games
{
    /// <summary>
    /// The main screen's parts that the windows share: the balance bar, the receipt printer and the error dialog.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public HealthBar _HealthBar;
        public PrintController printController;
        public ErrorDialog _ErrorDialog;
    }
}
