/*
 * Shows the stored TotalCash and TotalCoins in two text fields and rewrites them every frame, so
 * values changed in PlayerPrefs elsewhere appear without an explicit call. Start also publishes
 * the instance through the static field.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryPanelController : MonoBehaviour {

    public static InventoryPanelController instance;

    public Text CashText, CoinsText;

    private void Start()
    {
        instance = this;
        CashText.text = PlayerPrefs.GetInt("TotalCash", 0).ToString();
        CoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }

    private void Update()
    {
        UpdateCashAndCoins();
    }

    public void UpdateCashAndCoins()
    {
        CashText.text = PlayerPrefs.GetInt("TotalCash", 0).ToString();
        CoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
    }
}
