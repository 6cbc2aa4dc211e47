/*
 * Keeps the coin balance in the Coins PlayerPrefs key and copies it into a UI Text after every
 * change. RemoveCoins does not check the balance; MineIsland and Pet check Coins before calling
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class CoinManager : MonoBehaviour {

    public Text coinT;

	// Use this for initialization
	void Start () {
        UpdateCoinText();
	}

    public void AddCoins(int i)
    {
        PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") + i));
        UpdateCoinText();
    }

    public void RemoveCoins(int i)
    {
        PlayerPrefs.SetInt("Coins", (PlayerPrefs.GetInt("Coins") - i));
        UpdateCoinText();
    }

    public void UpdateCoinText()
    {
        coinT.text = PlayerPrefs.GetInt("Coins").ToString();
    }
}
