/*
 * Keeps level and XP in PlayerPrefs and shows them as a text label and a bar whose width is the XP
 * fraction.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class Level : MonoBehaviour {

    public GameObject levelPanel;
    public GameObject spinGame;
    public GameObject levelText;
    public GameObject fence;


	void Start () {
	    if(!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("XP", 0);
            PlayerPrefs.SetInt("Level", 1);
        }
        callibratePanel();
	}

    /// <summary>
    /// Reaching 20 XP gives one level, 20 coins and the spin game, then resets XP to 0, so 18 plus
    /// 5 gives a level and XP 0 rather than 3.
    /// </summary>
    public void AddXP(int xp)
    {
        PlayerPrefs.SetInt("XP", PlayerPrefs.GetInt("XP") + xp);
        if(PlayerPrefs.GetInt("XP") >= 20)
        {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
            Analytics.CustomEvent("levelUp");
            GameObject.Find("Canvas").GetComponent<CoinManager>().AddCoins(20);
            PlayerPrefs.SetInt("XP", 0);
            spinGame.SetActive(true);
            MobileNativeMessage m = new MobileNativeMessage("LEVEL UP!", "Congratulations! You have leveled up! You are now level " + PlayerPrefs.GetInt("Level").ToString() + "!");
        }
        callibratePanel();
    }

    void callibratePanel()
    {
        levelText.GetComponent<Text>().text = "Level " + PlayerPrefs.GetInt("Level").ToString();
        // Dividing by 20.0f keeps the fraction a float, e.g. 10 XP gives width 0.5, where integer
        // division would give 0.
        levelPanel.transform.localScale = new Vector3(PlayerPrefs.GetInt("XP") / 20.0f, .2f, 1f);
    }
	
}
