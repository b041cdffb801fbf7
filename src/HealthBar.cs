using Static;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.Games
{
    public class HealthBar : MonoBehaviour
    {
        /// <summary>
        /// Shows the stored balance less Amount; zero redraws the balance as it is.
        /// </summary>
        public void RefreshBalance(decimal Amount)
        {
            GetComponent<Text>().text = (Static_RuntimeVariable.Retailer_Data.Balance - Amount).ToString();
        }
    }
}
